/*
 * Base for site-specific navigators that drive an embedded browser through account-opening forms.
 * It holds the browser, a code master list and an in-memory list of filled pages. It also offers
 * helpers that set options, radios and checkboxes and click links or images found by text.
 * Subclasses supply the navigation and input hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace SpeedAccount
{
    public abstract class Navigator
    {
        /// <summary>
        /// Must be set before ClickLink or ClickImageLink is called, since both read Web.Document
        /// rather than a browser passed in.
        /// </summary>
        public ExtendedWebBrowser Web { get; set; }

        internal CodeMasterList masterList = new CodeMasterList();
        internal List<int> _inputHistory = new List<int>();
        internal string Title { get; set; }
        internal int CurrentPage { get; set; }

        /// <summary>
        /// Marks the first child whose value attribute equals value as selected and stops; if
        /// nothing matches, the selection is left unchanged.
        /// </summary>
        public void SelectOption(HtmlElement element, string value)
        {
            var children = element.Children;
            foreach (HtmlElement item in children)
            {
                if(item.GetAttribute("value") == value)
                {
                    item.SetAttribute("selected", "true");
                    return;
                }                
            }
        }

        /// <summary>
        /// Clicks only when this element's value matches, so callers pass each radio of a group in
        /// turn.
        /// </summary>
        public void ClickRadio(HtmlElement element, string value)
        {
            if (element.GetAttribute("value") == value)
            {
                element.InvokeMember("click");
            }
        }

        public void ClickCheck(HtmlElement element)
        {
            element.SetAttribute("checked", "true");
        }

        public void ClickLink(string name)
        {
            var links = Web.Document.Links;
            foreach (HtmlElement item in links)
            {
                if (item.OuterText != null && item.OuterText.Contains(name))
                {
                    item.InvokeMember("click");
                    return;
                }
            }
        }

        /// <summary>
        /// The text may appear anywhere in the image's OuterHtml, such as its src or alt, and only
        /// the first match is clicked.
        /// </summary>
        public void ClickImageLink(string imageName)
        {
            var images = Web.Document.GetElementsByTagName("img");
            foreach (HtmlElement item in images)
            {
                if(item.OuterHtml.Contains(imageName))
                {
                    item.InvokeMember("click");
                    return;
                }
            }
        }

        public abstract void Navigate1(ExtendedWebBrowser web);

        public abstract bool IsOpenNewWindow(string url);

        public abstract void InputValue(ExtendedWebBrowser web, Profile prof);

        public abstract string GetNavigateComment(ExtendedWebBrowser web);

        public abstract void SetInputHistory(ExtendedWebBrowser web);

        internal bool IsAlreadyInput(int inputPage)
        {
            if (_inputHistory.Contains(inputPage))
                return true;

            return false;
        }

    }
}
