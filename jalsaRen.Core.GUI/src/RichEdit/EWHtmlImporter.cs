/*
 * The constructor puts the importer's own tag factories into HtmlKeywordTable, so the base
 * importer builds the nested tag classes while it walks the parsed HTML. EWHtmlParser normalizes
 * each text piece before the importer sees it. The importer then keeps the last text appended in
 * contentText. EWParagraphTag clears contentText when a paragraph opens and reads it on close to
 * find empty paragraphs. Empty paragraphs and br set IsEmptyLine, which ProcessContentTextCore
 * checks to drop the leading space of the next piece. The heading, paragraph and list tags clear
 * the spacing-before and spacing-after flags.
 */
using System.Text;
using DevExpress.XtraRichEdit.Import;
using DevExpress.XtraRichEdit.Import.Html;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraRichEdit.Model;

namespace jalsaRen.Core.GUI.RichEdit
{
	/// <summary>
	/// Replaces the tag handlers for headings, paragraphs, lists, blockquote and br, and turns line
	/// breaks in text content into spaces while keeping runs of spaces (notes and mail bodies reach it
	/// as Markdown whose spaces are the text's own).
	/// </summary>
	public class EWHtmlImporter : HtmlImporter
	{
		/// <summary>
		/// Cleared at the start of each content piece and when a paragraph opens, then set by
		/// AppendContentText. If a piece is skipped or writes nothing, it stays empty.
		/// </summary>
		string contentText;

		/// <summary>
		/// These entries replace the base factories for these tag ids only; any other tag keeps the
		/// handler the base table already holds.
		/// </summary>
		public EWHtmlImporter(DocumentModel documentModel, HtmlDocumentImporterOptions options) : base(documentModel, options) {
			HtmlKeywordTable[HtmlTagNameID.H1] = Heading1KeywordTag;
			HtmlKeywordTable[HtmlTagNameID.H2] = Heading2KeywordTag;
			HtmlKeywordTable[HtmlTagNameID.H3] = Heading3KeywordTag;
			HtmlKeywordTable[HtmlTagNameID.H4] = Heading4KeywordTag;
			HtmlKeywordTable[HtmlTagNameID.H5] = Heading5KeywordTag;
			HtmlKeywordTable[HtmlTagNameID.H6] = Heading6KeywordTag;
			HtmlKeywordTable[HtmlTagNameID.P] = ParagraphKeywordTag;
			HtmlKeywordTable[HtmlTagNameID.UL] = BulletListKeywordTag;
			HtmlKeywordTable[HtmlTagNameID.OL] = NumberingListKeywordTag;
			HtmlKeywordTable[HtmlTagNameID.BLOCKQUOTE] = BlockquoteKeywordTag;
			HtmlKeywordTable[HtmlTagNameID.BR] = LineBreakKeywordTag;
		}

		/// <summary>
		/// Each factory call builds a new tag object; the six heading factories differ only in the
		/// outline level they pass, 1 to 6.
		/// </summary>
		internal static TagBase Heading1KeywordTag(HtmlImporter importer) {
			return new EWHeadingTag(importer, 1);
		}
		internal static TagBase Heading2KeywordTag(HtmlImporter importer) {
			return new EWHeadingTag(importer, 2);
		}
		internal static TagBase Heading3KeywordTag(HtmlImporter importer) {
			return new EWHeadingTag(importer, 3);
		}
		internal static TagBase Heading4KeywordTag(HtmlImporter importer) {
			return new EWHeadingTag(importer, 4);
		}
		internal static TagBase Heading5KeywordTag(HtmlImporter importer) {
			return new EWHeadingTag(importer, 5);
		}
		internal static TagBase Heading6KeywordTag(HtmlImporter importer) {
			return new EWHeadingTag(importer, 6);
		}
		internal static TagBase ParagraphKeywordTag(HtmlImporter importer) {
			return new EWParagraphTag(importer);
		}
		internal static TagBase BulletListKeywordTag(HtmlImporter importer) {
			return new EWBulletListTag(importer);
		}
		internal static TagBase NumberingListKeywordTag(HtmlImporter importer) {
			return new EWNumberingListTag(importer);
		}
		internal static TagBase BlockquoteKeywordTag(HtmlImporter importer) {
			return new EWBlockquoteTag(importer);
		}
		internal static TagBase LineBreakKeywordTag(HtmlImporter importer) {
			return new EWLineBreakTag(importer);
		}
		protected override void ProcessContentText() {
			contentText = string.Empty;
			ProcessContentTextCore(new DecodedContentPieceTableWriter(this));
		}
		/// <summary>
		/// Whether RawText or ContentText is used, the text is the same normalized string, because
		/// EWHtmlParser assigns one value to both.
		/// </summary>
		void ProcessContentTextCore(DecodedContentWriterBase writer) {
			if (IgnoredTagIsOpen)
				return;
			Content content = (Content)Element;
			string text;
			if (UseRawContent())
				text = content.RawText;
			else {
				text = content.ContentText;
				// The space a content piece starts with is dropped inside an empty paragraph or
				// right after a line break, so " " there becomes "" and "\nb" after a br gives "b".
				if (!string.IsNullOrEmpty(text) && WhiteSpaceAtStartCanRemove(text))
					text = text.Remove(0, 1);
			}
			DecodeStringContent(text, writer);
		}
		/// <summary>
		/// Reads index 0, so the caller must pass a non-empty string. Only one space is removed
		/// even when several lead, so "  x" after a br keeps " x".
		/// </summary>
		bool WhiteSpaceAtStartCanRemove(string contentText) {
			return contentText[0] == ' ' && (IsEmptyParagraph || IsEmptyLine);
		}
		/// <summary>
		/// Records the text before handing it on, so the open paragraph tag can see on close that
		/// it got content.
		/// </summary>
		public override void AppendContentText(string text, bool useRawText) {
			contentText = text;
			base.AppendContentText(text, useRawText);
		}

		protected override HtmlParser CreateHtmlParser() {
			return new EWHtmlParser();
		}
		/// <summary>
		/// The base importer gets this parser from CreateHtmlParser, so every content element it
		/// parses goes through ReplaceSpecialSymbol.
		/// </summary>
		class EWHtmlParser : HtmlParser {
			protected override HtmlElement CreateContentElement() {
				Content content = new Content();
				string contentText = ReplaceSpecialSymbol(RawText.ToString());
				content.ContentText = contentText;
				content.RawText = contentText;
				return content;
			}
			/// <summary>
			/// One builder is reused on each call and emptied at the start of
			/// ReplaceSpecialSymbolCore.
			/// </summary>
			StringBuilder text = new StringBuilder();
			/// <summary>
			/// Copies rawText[0..startIndex) unchanged, then keeps spaces and turns \n, \r and \0
			/// into a single space unless white space is just before it, e.g. "a\r\nb" gives "a b".
			/// </summary>
			string ReplaceSpecialSymbolCore(string rawText, int startIndex, bool isPrevWhiteSpace) {
				text.Length = 0;
				text.Append(rawText, 0, startIndex);
				for (int i = startIndex; i < rawText.Length; i++) {
					char ch = rawText[i];
					switch (ch) {
						case '\n':
						case '\r':
						case '\0':
							if (!isPrevWhiteSpace) {
								text.Append(' ');
								isPrevWhiteSpace = true;
							}
							break;
						case ' ':
							text.Append(ch);
							isPrevWhiteSpace = true;
							break;
						default:
							isPrevWhiteSpace = false;
							text.Append(ch);
							break;
					}
				}
				return text.ToString();
			}
			/// <summary>
			/// Finds the first place that may need rewriting: a \n, \r or \0, or a space after a
			/// space or such a char. With none it returns rawText itself. For "a\nb" the core
			/// starts at 1 with the flag false and gives "a b". For " \n" it starts at 1 with the
			/// flag true, so the \n is dropped and " " is left.
			/// </summary>
			string ReplaceSpecialSymbol(string rawText) {
				bool prevWasSpecialOrWhiteSpace = false;
				for (int i = 0; i < rawText.Length; i++) {
					char ch = rawText[i];
					bool isSpecial = ch == '\n' || ch == '\r' || ch == '\0';
					if (isSpecial || ch == ' ') {
						if (prevWasSpecialOrWhiteSpace || isSpecial)
							return ReplaceSpecialSymbolCore(rawText, i, prevWasSpecialOrWhiteSpace);
						prevWasSpecialOrWhiteSpace = true;
					}
					else
						prevWasSpecialOrWhiteSpace = false;
				}
				return rawText;
			}
		}
		class EWLineBreakTag : LineBreakTag {
			public EWLineBreakTag(HtmlImporter importer) : base(importer) { }

			/// <summary>
			/// Marks the paragraph as empty and sets IsEmptyLine, so the next content piece loses
			/// its leading space.
			/// </summary>
			protected override void FunctionalTagProcess() {
				base.ProcessIsEmptyParagraph();
				((EWHtmlImporter)Importer).IsEmptyLine = true;
			}

			/// <summary>
			/// Answers true for every br, whatever the importer's state.
			/// </summary>
			protected override bool ShouldAddParagraph() {
				return true;
			}
		}
		class EWBlockquoteTag : ParagraphTagBase {
			public EWBlockquoteTag(HtmlImporter importer) : base(importer) { }

			/// <summary>
			/// Adds 720 to a side's additional indent only when the CSS mask did not set that side.
			/// A blockquote whose style sets only the left indent gets 720 on the right alone.
			/// </summary>
			protected override ParagraphFormattingOptions ApplyCssProperties() {
				ParagraphFormattingOptions mask = base.ApplyCssProperties();
				if (!mask.UseLeftIndent)
					Importer.Position.AdditionalLeftIndent += 720;
				if (!mask.UseRightIndent)
					Importer.Position.AdditionalRightIndent += 720;
				return mask;
			}
		}
		class EWParagraphTag : ParagraphTag {
			/// <summary>
			/// Set only in OnClose when no text was appended, and read by ShouldAddParagraph.
			/// </summary>
			bool allowEmptyParagraph = false;

			public EWParagraphTag(HtmlImporter importer) : base(importer) { }

			/// <summary>
			/// Does not call the base, so the only effect here is clearing the two spacing flags.
			/// </summary>
			protected override void ApplyTagProperties() {
				ParagraphFormattingBase para = Importer.Position.ParagraphFormatting;
				para.Options.UseSpacingAfter = false;
				para.Options.UseSpacingBefore = false;
			}

			protected override void FunctionalTagProcess() {
				// Reset on open so the flag from an earlier close cannot force a paragraph and the
				// text of an earlier paragraph cannot make this one look filled.
				allowEmptyParagraph = false;
				((EWHtmlImporter)Importer).contentText = string.Empty;
				base.FunctionalTagProcess();
			}

			/// <summary>
			/// For "&lt;p&gt;&lt;/p&gt;" contentText is still empty at close, so the flag is set
			/// before base.OnClose runs and any ShouldAddParagraph check during the close answers
			/// true.
			/// </summary>
			protected override void OnClose() {
				if (string.IsNullOrEmpty(((EWHtmlImporter)Importer).contentText)) {
					allowEmptyParagraph = true;
					base.ProcessIsEmptyParagraph();
					((EWHtmlImporter)Importer).IsEmptyLine = true;
				}
				base.OnClose();
			}
			protected override bool ShouldAddParagraph() {
				if (allowEmptyParagraph)
					return true;
				return base.ShouldAddParagraph();
			}
			/// <summary>
			/// Left empty, so paragraphs from p get no automatic spacing.
			/// </summary>
			protected override void ApplyAutoSpacing(ParagraphIndex paragraphIndex) {
				
			}
		}
		class EWBulletListTag : BulletListTag {
			public EWBulletListTag(HtmlImporter importer) : base(importer) { }

			/// <summary>
			/// Uses a hanging first line of half the default tab width and a left indent of one tab
			/// width per level. With a tab width of 720, level 0 gives left 720 and hanging 360,
			/// and level 1 gives left 1440.
			/// </summary>
			protected override void ApplyTagProperties() {
				base.ApplyTagProperties();
				ParagraphFormattingBase para = Importer.Position.ParagraphFormatting;
				para.Options.UseSpacingAfter = false;
				para.Options.UseSpacingBefore = false;

				para.FirstLineIndent = ((RichEditDocumentModelImporter)Importer).DocumentModel.DocumentSettings.DefaultTabWidth / 2;
				para.FirstLineIndentType = ParagraphFirstLineIndent.Hanging;

				para.LeftIndent = (Importer.Position.LevelIndex + 1) * ((RichEditDocumentModelImporter)Importer).DocumentModel.DocumentSettings.DefaultTabWidth;
			}

			/// <summary>
			/// Passes the base result through unchanged.
			/// </summary>
			protected override ParagraphFormattingOptions ApplyCssProperties() {
				return base.ApplyCssProperties();
			}
		}
		class EWNumberingListTag : NumberingListTag {
			public EWNumberingListTag(HtmlImporter importer) : base(importer) { }

			/// <summary>
			/// Uses the same hanging indent as bullets, but the left indent stays one tab width at
			/// every level index.
			/// </summary>
			protected override void ApplyTagProperties() {
				base.ApplyTagProperties();
				ParagraphFormattingBase para = Importer.Position.ParagraphFormatting;
				para.Options.UseSpacingAfter = false;
				para.Options.UseSpacingBefore = false;

				para.FirstLineIndent = ((RichEditDocumentModelImporter)Importer).DocumentModel.DocumentSettings.DefaultTabWidth / 2;
				para.FirstLineIndentType = ParagraphFirstLineIndent.Hanging;

				para.LeftIndent = ((RichEditDocumentModelImporter)Importer).DocumentModel.DocumentSettings.DefaultTabWidth;
			}

			/// <summary>
			/// Does not call the base and returns a new options object, so CSS on ol is not applied
			/// here.
			/// </summary>
			protected override ParagraphFormattingOptions ApplyCssProperties() {
				return new ParagraphFormattingOptions();
			}
		}
		class EWHeadingTag : ParagraphTagBase {
			int outlineLevel;

			public EWHeadingTag(HtmlImporter importer, int outlineLevel)
				: base(importer) {
				this.outlineLevel = outlineLevel;
			}

			/// <summary>
			/// Does not call the base; it sets UseOutlineLevel so that the outline level from the
			/// factory, 1 to 6, is applied.
			/// </summary>
			protected override void ApplyTagProperties() {
				ParagraphFormattingBase para = Importer.Position.ParagraphFormatting;
				para.Options.UseOutlineLevel = true;
				para.Options.UseSpacingAfter = false;
				para.Options.UseSpacingBefore = false;

				para.OutlineLevel = outlineLevel;
			}
		}
	}
}
