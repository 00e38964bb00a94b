// Stand-in for Spire.Doc (no registry serves it here): Spire.Doc.Documents and Spire.Doc.Fields,
// only the members Form1 calls, working on .docx files through DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using Spire.Doc.Documents;
using Spire.Doc.Fields;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Spire.Doc.Documents
{
    public enum HorizontalAlignment { Center }

    public enum VerticalAlignment { Middle }

    public class Paragraph : DocumentObject
    {
        internal Paragraph(W.Paragraph paragraph)
        {
            Element = paragraph;
        }

        W.Paragraph P => (W.Paragraph)Element;

        public Body OwnerTextBody => new Body((OpenXmlCompositeElement)P.Parent);

        public ParagraphFormat Format => new ParagraphFormat(P);

        public TextRange AppendText(string text)
        {
            return new TextRange(P.AppendChild(new W.Run(new W.Text(text) { Space = SpaceProcessingModeValues.Preserve })));
        }
    }

    public class ParagraphFormat
    {
        readonly W.Paragraph paragraph;

        internal ParagraphFormat(W.Paragraph paragraph)
        {
            this.paragraph = paragraph;
        }

        /// <summary>
        /// Any value sets centred text, unlike Spire.Doc, which applies the alignment given; this
        /// stub also has no getter for it.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            set
            {
                var properties = paragraph.ParagraphProperties ?? (paragraph.ParagraphProperties = new W.ParagraphProperties());
                properties.Justification = new W.Justification { Val = W.JustificationValues.Center };
            }
        }
    }

    // a match of a paragraph's text, which Word may have split over several runs
    public class TextSelection
    {
        readonly List<W.Text> texts;
        readonly int index, length;

        TextSelection(List<W.Text> texts, int index, int length)
        {
            this.texts = texts;
            this.index = index;
            this.length = length;
        }

        internal static TextSelection Find(W.Paragraph paragraph, string matchString, bool caseSensitive, bool wholeWord, int from)
        {
            var texts = paragraph.Descendants<W.Text>().ToList();
            var line = string.Concat(texts.Select(t => t.Text));
            var comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int i = line.IndexOf(matchString, from, comparison); i >= 0; i = line.IndexOf(matchString, i + 1, comparison))
            {
                if (!wholeWord || (!IsWordChar(line, i - 1) && !IsWordChar(line, i + matchString.Length)))
                    return new TextSelection(texts, i, matchString.Length);
            }
            return null;
        }

        static bool IsWordChar(string line, int i) => i >= 0 && i < line.Length && (char.IsLetterOrDigit(line[i]) || line[i] == '_');

        // the texts that hold part of the match, each with the match's start and end inside it
        IEnumerable<(W.Text text, int start, int end)> Parts()
        {
            int position = 0;
            foreach (var text in texts)
            {
                int start = position, end = position + text.Text.Length;
                position = end;
                if (start < index + length && end > index)
                    yield return (text, Math.Max(index - start, 0), Math.Min(index + length, end) - start);
            }
        }

        public TextRange GetAsOneRange() => new TextRange((W.Run)Parts().First().text.Parent);

        // writes value over the match, a "\n" as a line break; gives where the text after it starts
        internal int Replace(string value)
        {
            var parts = Parts().ToList();
            for (int i = parts.Count - 1; i >= 0; i--)
            {
                var (text, start, end) = parts[i];
                text.Text = text.Text.Substring(0, start) + (i == 0 ? value : "") + text.Text.Substring(end);
                text.Space = SpaceProcessingModeValues.Preserve;
            }
            var first = parts[0].text;
            var lines = first.Text.Split('\n');
            first.Text = lines[0];
            OpenXmlElement last = first;
            foreach (var line in lines.Skip(1))
            {
                last = last.InsertAfterSelf(new W.Break());
                last = last.InsertAfterSelf(new W.Text(line) { Space = SpaceProcessingModeValues.Preserve });
            }
            return index + value.Replace("\n", "").Length;
        }
    }
}

namespace Spire.Doc.Fields
{
    public class TextRange
    {
        readonly W.Run run;

        internal TextRange(W.Run run)
        {
            this.run = run;
        }

        public Paragraph OwnerParagraph => new Paragraph(run.Ancestors<W.Paragraph>().First());

        public CharacterFormat CharacterFormat => new CharacterFormat(run.RunProperties ?? (run.RunProperties = new W.RunProperties()));
    }

    public class CharacterFormat
    {
        readonly W.RunProperties properties;

        internal CharacterFormat(W.RunProperties properties)
        {
            this.properties = properties;
        }

        public string FontName
        {
            set { properties.RunFonts = new W.RunFonts { Ascii = value, HighAnsi = value, ComplexScript = value }; }
        }

        public float FontSize
        {
            set
            {
                properties.FontSize = new W.FontSize { Val = ((int)(value * 2)).ToString() };
                properties.FontSizeComplexScript = new W.FontSizeComplexScript { Val = ((int)(value * 2)).ToString() };
            }
        }

        public bool Bold
        {
            set { properties.Bold = value ? new W.Bold() : null; }
        }
    }
}
