// Microsoft.VisualBasic.FileIO.TextFieldParser の置き換え（スタンドイン）です。区切り文字形式の読み込みだけを持ちます。
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.VisualBasic.FileIO
{
    /// <summary>
    /// フィールドの形式です。
    /// </summary>
    public enum FieldType
    {
        Delimited = 0,
        FixedWidth = 1
    }

    /// <summary>
    /// テキストファイルを行ごとにフィールドへ分けて読み込みます。
    /// </summary>
    public class TextFieldParser : IDisposable
    {
        private readonly StreamReader _reader;
        private string[] _delimiters = new string[0];

        public TextFieldParser(string path, Encoding defaultEncoding)
        {
            _reader = new StreamReader(path, defaultEncoding);
        }

        /// <summary>
        /// Never read: FixedWidth still splits by the delimiters here, while the library cuts
        /// fields by FieldWidths.
        /// </summary>
        public FieldType TextFieldType { get; set; }

        public bool EndOfData
        {
            get { return _reader.Peek() < 0; }
        }

        public void SetDelimiters(params string[] delimiters)
        {
            _delimiters = delimiters;
        }

        /// <summary>
        /// 1行を読み、フィールドの配列を返します。二重引用符で囲んだフィールドは区切り文字と "" を含めます。
        /// </summary>
        public string[] ReadFields()
        {
            // One physical line per call, so a quoted field can't continue onto the next line, as
            // it can in the library.
            string line = _reader.ReadLine();
            if (line == null)
            {
                return null;
            }
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            int i = 0;
            while (i < line.Length)
            {
                string delimiter = quoted ? null : Array.Find(_delimiters, d => string.CompareOrdinal(line, i, d, 0, d.Length) == 0);
                if (quoted && line[i] == '"')
                {
                    quoted = i + 1 < line.Length && line[i + 1] == '"';
                    if (quoted)
                    {
                        field.Append('"');
                        i++;
                    }
                }
                else if (!quoted && line[i] == '"' && field.ToString().Trim().Length == 0)
                {
                    quoted = true;
                    field.Clear();
                }
                else if (delimiter != null)
                {
                    fields.Add(field.ToString().Trim());
                    field.Clear();
                    i += delimiter.Length - 1;
                }
                else
                {
                    field.Append(line[i]);
                }
                i++;
            }
            fields.Add(field.ToString().Trim());
            return fields.ToArray();
        }

        public void Dispose()
        {
            _reader.Dispose();
        }
    }
}
