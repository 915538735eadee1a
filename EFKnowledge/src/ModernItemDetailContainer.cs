namespace EFKnowledge.Layout
{
  /// <summary>
  /// Modern layout of a knowledge article: the classic arrangement, initialized by the item
  /// window rather than on assignment to the form.
  /// </summary>
  public class ModernItemDetailContainer : ClassicItemDetailContainer
  {
    protected override bool InitializeOnParentFormAssignment => false;
  }
}
