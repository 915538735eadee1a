using System;
using System.Text;
using DevExpress.XtraRichEdit.API.Native;

namespace jalsaRen.Core.GUI.RichEdit
{
	/// <summary>
	/// Writes the visited part of a note as Markdown: bold as **text**, italic as *text*, links as
	/// [text](address), one line per paragraph. MarkdownHelper turns it back into HTML.
	/// </summary>
	public class MarkdownVisitor : BufferedDocumentVisitor
	{
		private StringBuilder hyperlinkText;
		private bool paragraphStarted;

		/// <summary>
		/// The iterator walks the note; the visitor is handed its elements one by one.
		/// </summary>
		public MarkdownVisitor(DocumentIterator iterator, jalsaRenRichEdit richEdit)
		{
		}

		/// <summary>
		/// The Markdown of everything visited so far.
		/// </summary>
		public string Text => Buffer.ToString();

		public override void Visit(DocumentParagraphStart paragraphStart)
		{
			if (paragraphStarted)
			{
				Buffer.Append(Environment.NewLine);
			}
			paragraphStarted = true;
		}

		public override void Visit(DocumentText text)
		{
			string markdown = text.Text;
			if (string.IsNullOrWhiteSpace(markdown))
			{
				Append(markdown);
				return;
			}

			// Marks go round the text without its outer spaces, as Markdown needs.
			string leading = markdown.Substring(0, markdown.Length - markdown.TrimStart().Length);
			string trailing = markdown.Substring(markdown.TrimEnd().Length);
			string core = markdown.Trim();
			if (text.TextProperties.Italic)
			{
				core = "*" + core + "*";
			}
			if (text.TextProperties.Bold)
			{
				core = "**" + core + "**";
			}
			Append(leading + core + trailing);
		}

		public override void Visit(DocumentHyperlinkStart hyperlinkStart)
		{
			hyperlinkText = new StringBuilder();
		}

		public override void Visit(DocumentHyperlinkEnd hyperlinkEnd)
		{
			string text = hyperlinkText?.ToString();
			hyperlinkText = null;
			Buffer.Append("[" + (string.IsNullOrEmpty(text) ? hyperlinkEnd.NavigateUri : text) + "](" + hyperlinkEnd.NavigateUri + ")");
		}

		private void Append(string text)
		{
			if (hyperlinkText != null)
			{
				hyperlinkText.Append(text);
			}
			else
			{
				Buffer.Append(text);
			}
		}
	}
}
