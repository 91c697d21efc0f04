// ブラウザーエンジンのスタンドインの DOM です。HtmlAgilityPack のノードを、メンバー名で答えるプロキシとして
// Mono.WebBrowser.DOM のインターフェース（IDocument、IElement、IElementCollection）に見せます。
// スクリプトは実行せず、click()、onclick()、submit() だけを要素の既定の動作として行います。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    /// <summary>
    /// 読み込んだページです。
    /// </summary>
    internal class Page
    {
        public Page(WebBrowser browser, string url, string html)
        {
            Browser = browser;
            Url = url;
            Html = new HtmlDocument();
            Html.LoadHtml(html);
        }

        public WebBrowser Browser { get; private set; }
        public string Url { get; private set; }
        public HtmlDocument Html { get; private set; }

        /// <summary>
        /// ページのURLを基準にURLを解決します（絶対URLはそのまま、空はページ自身）。
        /// </summary>
        public string Resolve(string href)
        {
            if (href == "" || Regex.IsMatch(href, "^[a-zA-Z][a-zA-Z0-9+.-]*:"))
            {
                return href == "" ? Url : href;
            }
            return new Uri(new Uri(Url), href).AbsoluteUri;
        }
    }

    /// <summary>
    /// ドキュメント、要素、要素のコレクションのプロキシです。
    /// </summary>
    internal class Dom : RealProxy, IRemotingTypeInfo
    {
        private static readonly Regex Script = new Regex(@"^eval \('(\w+)\(.*\)'\);$");
        private readonly Page _page;
        private readonly HtmlNode _node;
        private readonly List<HtmlNode> _list;
        private readonly HtmlNode _context;

        /// <summary>
        /// ドキュメント（context は Owner として見た要素）または要素のプロキシを作ります。
        /// </summary>
        public Dom(Page page, HtmlNode node, HtmlNode context)
            : base(node.NodeType == HtmlNodeType.Document ? typeof(IDocument) : typeof(IElement))
        {
            _page = page;
            _node = node;
            _context = context;
        }

        /// <summary>
        /// 要素のコレクションのプロキシを作ります。
        /// </summary>
        public Dom(Page page, IEnumerable<HtmlNode> list)
            : base(typeof(IElementCollection))
        {
            _page = page;
            _list = list.ToList();
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsInterface;
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            object result = _list != null ? Collection(call) : Node(call);
            Type type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            // Members with no case in Collection or Node give null, or a value type's default such
            // as 0 or false, in this stub, where a real engine's DOM answers them from the live
            // page.
            if (result == null && type.IsValueType && type != typeof(void))
            {
                result = Activator.CreateInstance(type);
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        private object Collection(IMethodCallMessage call)
        {
            switch (call.MethodName)
            {
                case "GetEnumerator":
                    return _list.Select(Element).ToList().GetEnumerator();
                case "get_Count":
                    return _list.Count;
                case "get_Item":
                    return Element(_list[(int)call.Args[0]]);
                case "GetHashCode":
                    return _list.GetHashCode();
            }
            return null;
        }

        private object Node(IMethodCallMessage call)
        {
            HtmlNode root = _page.Html.DocumentNode;
            string name = call.Args.Length > 0 ? call.Args[0] as string : null;
            switch (call.MethodName)
            {
                // ドキュメント
                case "get_Url":
                    return _page.Url;
                case "get_DocumentElement":
                    return Element(root.Element("html"));
                case "get_Body":
                    return Element(root.Descendants("body").FirstOrDefault());
                case "get_Title":
                    return root.Descendants("title").Select(t => HtmlEntity.DeEntitize(t.InnerText)).FirstOrDefault() ?? "";
                case "get_Forms":
                    return Elements(root.Descendants("form"));
                case "get_Links":
                    return Elements(root.Descendants().Where(IsLink));
                case "get_Images":
                    return Elements(root.Descendants("img"));
                case "GetElementById":
                    return Element(_page.Html.GetElementbyId(name));
                // Runs no script: only text of the form eval ('name(...)'); triggers that name's
                // default action (click, onclick or submit) on the element this document was
                // reached from through Owner, while a real engine executes the script itself.
                case "InvokeScript":
                    Match match = Script.Match(name);
                    if (_context != null && match.Success)
                    {
                        DefaultAction(_context, match.Groups[1].Value.ToLowerInvariant());
                    }
                    return null;

                // 要素
                case "get_TagName":
                    return _node.Name.ToUpperInvariant();
                case "GetAttribute":
                    return HtmlEntity.DeEntitize(_node.GetAttributeValue(name, ""));
                case "HasAttribute":
                    return _node.Attributes[name] != null;
                case "SetAttribute":
                    _node.SetAttributeValue(name, (string)call.Args[1]);
                    _page.Browser.ShowPage();
                    return null;
                case "get_Children":
                    return Elements(_node.ChildNodes.Where(n => n.NodeType == HtmlNodeType.Element));
                case "get_All":
                    return Elements(_node.Descendants().Where(n => n.NodeType == HtmlNodeType.Element));
                case "GetElementsByTagName":
                    return Elements(_node.Descendants(name.ToLowerInvariant()));
                case "get_Parent":
                    return Element(_node.ParentNode);
                case "get_Owner":
                    return new Dom(_page, root, _node).GetTransparentProxy();
                case "get_OuterHTML":
                    return _node.OuterHtml;
                case "get_InnerHTML":
                    return _node.InnerHtml;
                case "get_OuterText":
                case "get_InnerText":
                    return HtmlEntity.DeEntitize(_node.InnerText);
                case "get_Type":
                    return _node == root ? NodeType.Document : NodeType.Element;

                case "GetHashCode":
                    return _node.GetHashCode();
                case "Equals":
                    Dom other = call.Args[0] == null || !RemotingServices.IsTransparentProxy(call.Args[0]) ? null : RemotingServices.GetRealProxy(call.Args[0]) as Dom;
                    return other != null && other._node == _node;
            }
            return null;
        }

        /// <summary>
        /// href のある a、area（リンク）
        /// </summary>
        private static bool IsLink(HtmlNode node)
        {
            return (node.Name == "a" || node.Name == "area") && node.Attributes["href"] != null;
        }

        private object Element(HtmlNode node)
        {
            return node == null ? null : new Dom(_page, node, null).GetTransparentProxy();
        }

        private object Elements(IEnumerable<HtmlNode> nodes)
        {
            return new Dom(_page, nodes).GetTransparentProxy();
        }

        /// <summary>
        /// 要素の既定の動作です。リンク（リンクの中の画像も）はリンク先へ、ラジオボタンとチェックボックスはチェック、
        /// submit・image の input、button（type が button でないもの）、フォームはフォームの action へ進みます。
        /// </summary>
        private void DefaultAction(HtmlNode node, string action)
        {
            if (action != "click" && action != "onclick" && action != "submit")
            {
                return;
            }
            string type = node.GetAttributeValue("type", node.Name == "button" ? "submit" : "").ToLowerInvariant();
            HtmlNode link = node.AncestorsAndSelf().FirstOrDefault(IsLink);
            HtmlNode form = node.AncestorsAndSelf("form").FirstOrDefault();
            if (link != null)
            {
                Open(link, "href");
            }
            else if (node.Name == "input" && (type == "radio" || type == "checkbox"))
            {
                if (type == "radio")
                {
                    foreach (HtmlNode radio in _page.Html.DocumentNode.Descendants("input").Where(n => n.GetAttributeValue("name", "") == node.GetAttributeValue("name", "")))
                    {
                        radio.Attributes.Remove("checked");
                    }
                }
                node.SetAttributeValue("checked", "true");
                _page.Browser.ShowPage();
            }
            else if (form != null && (node.Name == "form" || ((node.Name == "input" || node.Name == "button") && (type == "submit" || type == "image"))))
            {
                Open(form, "action");
            }
        }

        private void Open(HtmlNode node, string attribute)
        {
            // A form goes to its action URL with no field values and no method in this stub,
            // unlike a real engine, which submits the form's fields.
            string url = _page.Resolve(HtmlEntity.DeEntitize(node.GetAttributeValue(attribute, "")));
            _page.Browser.Open(url, node.GetAttributeValue("target", "").ToLowerInvariant());
        }
    }
}
