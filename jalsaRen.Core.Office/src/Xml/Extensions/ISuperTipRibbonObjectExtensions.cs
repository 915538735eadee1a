/*
 * Builds a DevExpress SuperToolTip from a ribbon object's supertip callback. When the object also
 * carries a label, that label becomes the title.
 */
using DevExpress.Utils;
using jalsaRen.Core.Office.Xml.Interfaces;
using System;

namespace jalsaRen.Core.Office.Xml.Extensions
{
	static class ISuperTipRibbonObjectExtensions
	{
		public static SuperToolTip GetSuperTip(this ISuperTipRibbonObject instance, OutlookAddinRibbonHelper ribbonHelper)
		{
			if (String.IsNullOrEmpty(instance.GetSuperTip))
			{
				return null;
			}
			else
			{
				String text;

				// Only this exact callback name is resolved (lowercase "tip"). With no callback
				// the method returns null; any other name throws NotSupportedException.
				if (instance.GetSuperTip == "GetSupertip")
				{
					text = ribbonHelper.GetSuperTip(instance.Tag);
				}
				else
				{
					throw new NotSupportedException();
				}

				String title = null;
				LabeledRibbonObject LabeledRibbonObject = instance as LabeledRibbonObject;

				if (LabeledRibbonObject != null)
				{
					// The title uses the same rules as GetLabel, so a label callback other than
					// "GetLabel" also throws here.
					title = LabeledRibbonObjectExtensions.GetLabel(LabeledRibbonObject, ribbonHelper);
				}

				SuperToolTip superToolTip = new SuperToolTip();
				SuperToolTipSetupArgs args = new SuperToolTipSetupArgs();
				args.Title.Text = title;
				args.Contents.Text = text;

				superToolTip.Setup(args);

				return superToolTip;
			}
		}
	}
}
