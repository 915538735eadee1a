using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraRichEdit.Import;
using DevExpress.XtraRichEdit.Model;
using jalsaRen.Core.GUI.RichEdit;
using Xunit;

namespace jalsaRen.Core.GUI.Tests
{
	public class EWHtmlImporterTests
	{
		/// <summary>
		/// A line break in the HTML source is white space, so the words on either side of it stay apart.
		/// </summary>
		[Fact]
		public void ALineBreakBetweenTwoWordsBecomesASpace()
		{
			var model = new DocumentModel();
			using (var input = new MemoryStream(Encoding.UTF8.GetBytes("<p>Call\nback</p>")))
			{
				new EWHtmlImporter(model, new HtmlDocumentImporterOptions()).Import(input, true);
			}

			Assert.Equal("Call back", model.MainPieceTable.Paragraphs[0].Text);
		}

		/// <summary>
		/// An empty paragraph right after one with text stays as an empty line between the two texts.
		/// </summary>
		[Fact]
		public void AnEmptyParagraphAfterAParagraphWithTextIsKept()
		{
			var model = new DocumentModel();
			using (var input = new MemoryStream(Encoding.UTF8.GetBytes("<p>Call back</p><p></p><p>Tomorrow</p>")))
			{
				new EWHtmlImporter(model, new HtmlDocumentImporterOptions()).Import(input, true);
			}

			Assert.Equal(new[] { "Call back", "", "Tomorrow" }, model.MainPieceTable.Paragraphs.Select(p => p.Text));
		}

		/// <summary>
		/// A note's lines come as "line&lt;br/&gt;" joined by line breaks; the line break after a br starts no
		/// text, so the next line gets no leading space (which each save of the note would add again).
		/// </summary>
		[Fact]
		public void ALineAfterABrGetsNoLeadingSpace()
		{
			var model = new DocumentModel();
			using (var input = new MemoryStream(Encoding.UTF8.GetBytes("<html><body>Call<br/>\nback<br/></body></html>")))
			{
				new EWHtmlImporter(model, new HtmlDocumentImporterOptions()).Import(input, true);
			}

			Assert.Equal("back", model.MainPieceTable.Paragraphs[1].Text);
		}
	}
}
