using Microsoft.Office.Core;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Office.Base
{
	public abstract partial class ConnectBase
	{
		/// <summary>
		/// Adds a button of this add-in to the item context menu at the position; its tag is the add-in's
		/// context menu prefix and the identifier, and a click goes to ContextMenuButton_Click with the
		/// identifier. The buttons are kept until the menu is built again.
		/// </summary>
		protected CommandBarButton CreateContextMenuButton(CommandBar commandBar, string captionResourceKey, string buttonIdentifier, string pictureName, int position)
		{
			string tag = ContextMenuPrefix + "." + buttonIdentifier;
			DisposeContextMenuButton(tag, true);

			CommandBarButton button = navigationControlsBuilder.CreateButton(commandBar, tag, pictureName, position);
			button.Caption = this.GetResourceString(captionResourceKey);
			button.Click += OnContextMenuButton_Click;
			contextMenuButtons[tag] = button;
			return button;
		}

		/// <summary>
		/// Outlook 2007 has no context menu event: the menu is rebuilt whenever the explorer's command bars
		/// are updated.
		/// </summary>
		private void BindOnUpdateEvent()
		{
			if (mainExplorer == null)
				return;
			commandBars = mainExplorer.CommandBars;
			commandBars.OnUpdate += CommandBars_OnUpdate;
		}
	}
}
