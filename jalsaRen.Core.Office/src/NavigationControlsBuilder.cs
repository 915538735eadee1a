/*
 * Creates and looks up Office command bar controls (bars, popups, buttons, combo boxes) and keeps
 * the controls it creates in one list, so later calls can change caption, enabled, visible,
 * pressed state and group breaks by tag. Lookups go through FindControl, which asks Office once
 * per id or tag and, when caching is on, keeps each hit in a dictionary that later calls reuse.
 * CreateControl reuses a found control only for non-temporary requests and adds a new one
 * otherwise. Dispose deletes the bars and popups flagged deleteOnDispose, releases the COM objects
 * held in its lists and clears all collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;
using System.IO;


namespace jalsaRen.Core.Office
{
	/// <summary>
	/// Enable building the navigation by the family of methods used only for creation of tabbs,
	///  popups and button for Outlook or Word bars.
	/// </summary>
	[ComVisible(false)]
	public class NavigationControlsBuilder : DisposableObject
	{
		/// <summary>
		/// When false, FindControl results are not stored and CreateControl adds nothing to the
		/// controls list, so the tag-based update methods below have nothing to change.
		/// </summary>
		private readonly bool cacheControls;

		/// <summary>
		/// Controls returned by CreateControl while caching is on; a reused non-temporary control
		/// is added again on each call, so one control can appear more than once.
		/// </summary>
		private readonly List<CommandBarControl> controls = new List<CommandBarControl>(60);
		/// <summary>
		/// Caches of FindControl hits keyed by id and by tag; misses are never stored, so a missing
		/// control is searched for again on every call.
		/// </summary>
		private readonly Dictionary<int, CommandBarControl> dictionaryById = new Dictionary<int, CommandBarControl>(10);
		private readonly Dictionary<string, CommandBarControl> dictionaryByTag = new Dictionary<string, CommandBarControl>(10);

		/// <summary>
		/// Filled only when deleteOnDispose is true; Dispose deletes popups first, then bars.
		/// </summary>
		private readonly List<CommandBar> commandBarsToDelete = new List<CommandBar>();
		private readonly List<CommandBarPopup> commandBarPopupsToDelete = new List<CommandBarPopup>();


		public NavigationControlsBuilder(bool cacheControls = true)
		{
			this.cacheControls = cacheControls;
		}

		/// <summary>
		/// The finalizer passes false, which skips all COM deletion and release.
		/// </summary>
		~NavigationControlsBuilder()
		{
			Dispose(false);
		}

		// FindControl is slow; this could buffer the result up to the first internal action.
		public CommandBarControl FindControl(CommandBars barCollection, int id)
		{
			// Type.Missing fills the unused optional search arguments so that only the id narrows
			// the search.
			return FindControlById(id, () => barCollection.FindControl(Type.Missing, id, Type.Missing, Type.Missing));
		}

		// FindControl is slow; this could buffer the result up to the first internal action.
		public CommandBarControl FindControl(CommandBar bar, int id)
		{
			return FindControlById(id, () => bar.FindControl(Type.Missing, id, Type.Missing, Type.Missing, Type.Missing));
		}

		// FindControl is slow; this could buffer the result up to the first internal action.
		public CommandBarControl FindControl(CommandBar bar, string tag)
		{
			// The tag cache is keyed by tag alone and shared by all bars, so once a tag is cached
			// a lookup on another bar returns the control found first.
			return FindControlByTag(tag, () => bar.FindControl(Type.Missing, Type.Missing, tag, Type.Missing, Type.Missing));
		}

		public CommandBar CreateCommandBar(CommandBars barCollection, string name, bool temporary = true, bool deleteOnDispose = false)
		{
			// The bar is added at the top position and made visible at once; temporary is passed
			// through to Office unchanged.
			var returnValue = barCollection.Add(name, MsoBarPosition.msoBarTop, Type.Missing, temporary);
			returnValue.Visible = true;
			if (deleteOnDispose)
			{
				commandBarsToDelete.Add(returnValue);
			}
			return returnValue;
		}

		public CommandBarPopup CreatePopUp(CommandBar bar, string tag, int? position = null, bool temporary = true,
											bool deleteOnDispose = false)
		{
			var returnValue = (CommandBarPopup)CreateControl(bar, MsoControlType.msoControlPopup, tag, position, temporary);

			if (deleteOnDispose)
			{
				commandBarPopupsToDelete.Add(returnValue);
			}

			return returnValue;
		}

		public CommandBarButton CreateButton(CommandBar bar, string tag, int? position = null, bool temporary = true)
		{
			var button = (CommandBarButton)CreateControl(bar, MsoControlType.msoControlButton, tag, position, temporary);
			// Caption only by default; the overload taking pictureName switches to icon and
			// caption when it sets a face.
			button.Style = MsoButtonStyle.msoButtonCaption;
			return button;
		}

		public CommandBarButton CreateButton(CommandBar bar, string tag, string pictureName, int? position = null, bool temporary = true)
		{
			var button = CreateButton(bar, tag, position, temporary);
			if (!string.IsNullOrEmpty(pictureName))
			{
				// Only the bare file name is passed, e.g. "icons/Save.png" becomes "Save", which
				// ImageConverter then loads as a 16-pixel icon.
				ImageConverter.SetPictureAsButtonFace(button, Path.GetFileNameWithoutExtension(pictureName));
				button.Style = MsoButtonStyle.msoButtonIconAndCaption;
			}
			return button;
		}

		public CommandBarComboBox CreateComboBox(CommandBar bar, string tag, bool temporary = true)
		{
			return (CommandBarComboBox)CreateControl(bar, MsoControlType.msoControlComboBox, tag, null, temporary);
		}

		/// <summary>
		/// Only cached controls are touched; each Tag must equal one of names exactly, and every
		/// match gets the same caption.
		/// </summary>
		public void SetCaptionByTag(string caption, string[] names)
		{
			controls.ForEach(x =>
			{
				if (names.Contains(x.Tag))
				{
					x.Caption = caption;
				}
			});
		}

		internal CommandBarControl CreateControl(CommandBar bar, MsoControlType type, string tag, int? position, bool temporary = true)
		{
			// A cached result may come from an earlier lookup on a different bar, because the tag
			// cache ignores the bar.
			var control = FindControl(bar, tag);

			// Temporary requests always add a fresh control even if one with this tag exists;
			// permanent ones reuse the found control, so repeated permanent calls do not add
			// duplicates to the bar.
			if (temporary || control == null)
			{
				// A null position becomes Type.Missing, leaving placement to Office.
				control = bar.Controls.Add(type, Type.Missing, Type.Missing, position == null ? Type.Missing : (object)position.Value, temporary);
				// The new control is not put in dictionaryByTag; that cache is filled only through
				// FindControl.
				control.Tag = tag;
			}

			if (cacheControls)
			{
				controls.Add(control);
			}
			return control;
		}

		private delegate CommandBarControl FindControlDelegator();

		private CommandBarControl FindControlById(int id, FindControlDelegator delegatedCode)
		{
			return FindControlInDictionaryByKey(dictionaryById, id, delegatedCode);
		}

		private CommandBarControl FindControlByTag(string tag, FindControlDelegator delegatedCode)
		{
			return FindControlInDictionaryByKey(dictionaryByTag, tag, delegatedCode);
		}

		/// <summary>
		/// On a miss it runs the Office search; a null result is returned uncached, and with
		/// caching off a hit is returned without storing. Otherwise the hit is stored and read back
		/// from the dictionary.
		/// </summary>
		private CommandBarControl FindControlInDictionaryByKey<T>(Dictionary<T, CommandBarControl> dictionary, T key, FindControlDelegator delegatedCode)
		{
			if (!dictionary.ContainsKey(key))
			{
				CommandBarControl control = delegatedCode();
				if (control == null)
				{
					return null;
				}
				if (!cacheControls)
				{
					return control;
				}
				dictionary.Add(key, control);
			}
			return dictionary[key];
		}

		/// <summary>
		/// Same matching as SetCaptionByTag: exact tag match, cached controls only.
		/// </summary>
		public void SetButtonsEnabledByTag(bool enable, string[] names)
		{
			controls.ForEach(x =>
			{
				if (names.Contains(x.Tag))
				{
					x.Enabled = enable;
				}
			});
		}

		/// <summary>
		/// Just to update all buttons state / enable.
		/// Is not garanted that it will work well from timer thread.
		/// </summary>
		public void UpdateAllButtonsStatusExcept(string[] ignoredButtonNames, Func<string, bool> isItemVisible, Func<string, bool> isItemEnabled, Func<string, bool> isButtonItemPressed)
		{
			// For every control not ignored, each callback receives its tag; Enabled is set before
			// Visible, and the pressed callback runs only for buttons, mapping true to down and
			// false to up.
			controls.ForEach(x =>
			{
				if (ignoredButtonNames.Contains(x.Tag))
				{
					return;
				}
				x.Enabled = isItemEnabled(x.Tag);
				x.Visible = isItemVisible(x.Tag);

				if (x is CommandBarButton)
				{
					((CommandBarButton)x).State = isButtonItemPressed(x.Tag) ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp;
				}
			});
		}

		/// <summary>
		/// Each button with BeginGroup opens a new group; buttons before the first one go to group
		/// 0.
		/// </summary>
		public void UpdateNewItemsMenuGroupsBegining(AddinSettings.ButtonView[] newItemsMenu)
		{
			// Example: folders A, B (BeginGroup), C give group 0 = [A] and group 1 = [B, C]; group
			// 0 is created up front so entries before any BeginGroup have a place.
			Dictionary<byte, List<string>> groups = new Dictionary<byte, List<string>>();
			groups.Add(0, new List<string>());
			byte groupIndex = 0;
			foreach (AddinSettings.ButtonView bv in newItemsMenu)
			{
				if (bv.BeginGroup)
				{
					groups.Add(++groupIndex, new List<string>());
				}
				// Entries before the first BeginGroup go to group 0.
				groups[groupIndex].Add(bv.Folder);
			}

			// Buttons are picked from the cached list by tag prefix, then matched to a folder by
			// tag suffix, so the first tag ending with the folder name wins.
			CommandBarControl[] quickbarBtns = controls.Where(x => x.Tag.StartsWith("QuickToolbar.New.")).ToArray();
			CommandBarControl[] ribbonTabBtns = controls.Where(x => x.Tag.StartsWith("Menu.jalsaRen-CRM.New.")).ToArray();
			foreach (var group in groups)
			{
				bool first = true;
				foreach (var folderName in group.Value)
				{
					var quickbarBtn = quickbarBtns.FirstOrDefault(x => x.Tag.EndsWith(folderName));
					var tabBtn = ribbonTabBtns.FirstOrDefault(x => x.Tag.EndsWith(folderName));
					//update only visible buttons as the may not exist yet (e.g. Phone module not loaded)
					if (quickbarBtn != null && quickbarBtn.Visible)
					{
						// The first visible quick toolbar button in each group starts a group and
						// the rest do not; the menu button copies the same flag, so it must exist
						// whenever its quick toolbar button does.
						quickbarBtn.BeginGroup = first;
						tabBtn.BeginGroup = first;
						first = false;
					}
				}
			}
		}

		/// <summary>
		/// A failed delete is logged and the object is still released, so one bad bar does not stop
		/// cleanup of the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!Disposed)
			{
				if (disposing)
				{
					foreach (CommandBarPopup popup in commandBarPopupsToDelete)
					{
						try
						{
							popup.Delete();
						}
						catch (COMException exc)
						{
							Logger.LogError("Unable to delete popup", exc);
						}
						InteropUtils.ReleaseComObject(popup);
					}
					foreach (var bar in commandBarsToDelete)
					{
						try
						{
							bar.Delete();
						}
						catch (COMException exc)
						{
							Logger.LogError("Unable to delete command bar", exc);
						}
						InteropUtils.ReleaseComObject(bar);
					}
					foreach (var control in controls)
					{
						InteropUtils.ReleaseComObject(control);
					}
					// Cached lookups are cleared but not released here; only objects in the lists
					// are released.
					dictionaryById.Clear();
					dictionaryByTag.Clear();
					controls.Clear();
					commandBarPopupsToDelete.Clear();
					commandBarsToDelete.Clear();
				}
			}
			// The base is called on every Dispose, even when already disposed.
			base.Dispose(disposing);
		}
	}
}
