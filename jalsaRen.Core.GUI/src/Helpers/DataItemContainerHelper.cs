/*
 * Walks a data item container's controls, collects every non-null control of type T into a new
 * list and returns it; a null container raises ArgumentNullException instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI.Helpers
{
	public class DataItemContainerHelper
	{
		public static List<T> GetRelationControls<T>(IDataItemContainer dataItemContainer) where T : class, IRelationControlBase
		{
			if(dataItemContainer == null)
			{
				throw new ArgumentNullException("dataItemContainer");
			}

			var relationControls = new List<T>();
			dataItemContainer.Controls.IterateControls<T>(fieldControl =>
			{
				if(fieldControl != null)
				{
					relationControls.Add(fieldControl);
				}
				return true;
			});

			return relationControls;
		}
	}
}
