using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using jalsaRen.Core;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;

namespace dorveTra
{
	/// <summary>
	/// Class to read files from development resource.
	/// </summary>
	internal static class jalsaRenResources
	{
		/// <summary>
		/// Created once in the static constructor and shared by every module lookup below, so all
		/// callers read through the same instance.
		/// </summary>
		private static Resources resources;

		static jalsaRenResources()
		{
			resources = new Resources();
		}

		#region Module specifics

		/// <summary>
		/// Passes the module folder and translation key through unchanged; the result is whatever
		/// the shared resources instance returns.
		/// </summary>
		public static string GetModuleResourceString(string folder, string translate)
		{
			return resources.GetModuleResourceString(folder, translate);
		}

		public static Icon GetModuleIcon(string folder, FormIconType Type)
		{
			// The icon bytes are decoded through a stream rather than converted from a bitmap, so
			// the background transparency stored in the icon is kept.
			return Bytes2Icon(resources.GetModuleIcon(folder, Type));
		}

		public static string GetAssemblyResourceString(string typeName, string resourceKey)
		{
			return resources.GetAssemblyResourceString(typeName, resourceKey);
		}

		#endregion Module specifics

		/// <summary>
		/// Bitmaps and icons here come from the shared resource manager, not from this assembly's
		/// manifest resources.
		/// </summary>
		public static Bitmap GetResourceManagerBitmap(string name)
		{
			return jalsaRen.Resources.ResourceManager.Instance.GetBitmap(name);
		}
		public static Bitmap GetResourceManagerIcon(string name)
		{
			return jalsaRen.Resources.ResourceManager.Instance.GetIcon(name);
		}

		public static jalsaRen.Core.TableDefinition GetModuleTableDefinition(string folder)
		{
			return resources.GetModuleTableDefinition(folder);
		}

		/// <summary>
		/// Returns Icon from byte array.
		/// 
		/// It is necessary because Icon from Bitmap does not set backgroundcolor tranmsparency)
		/// </summary>
		private static Icon Bytes2Icon(byte[] iconBytes)
		{
			// The stream is not disposed here; the returned icon is built from it.
			MemoryStream ms = new MemoryStream(iconBytes);
			Icon icon = new Icon(ms);
			return icon;
		}

		private static Bitmap Bytes2Bitmap(byte[] bitmapBytes)
		{
			MemoryStream ms = new MemoryStream(bitmapBytes);
			Bitmap bitmap = new Bitmap(ms);
			return bitmap;
		}

		/// <summary>
		/// The manifest name is the assembly name, a dot, then resourceName, e.g. assembly
		/// "dorveTra" and "a.png" give "dorveTra.a.png". A missing resource or any load failure is
		/// reported and yields null rather than throwing.
		/// </summary>
		public static Image LoadImageFromResource(string resourceName)
		{
			try
			{
				Assembly assm = System.Reflection.Assembly.GetExecutingAssembly();
				Stream stream =
					assm.GetManifestResourceStream(assm.GetName().Name +
												   "." + resourceName);
				if (stream == null)
				{
					throw new NullReferenceException("Cannot find the view resource " + resourceName);
				}
				return Image.FromStream(stream);
			}
			catch (Exception exception)
			{
				ErrorForm.DumpException(null, "Failed to load image from resource in jalsaRenOutlokAddin", exception);
				return null;
			}
		}

		/// <summary>
		/// Same naming rule and failure handling as LoadImageFromResource: errors are reported and
		/// null is returned.
		/// </summary>
		public static string LoadStringFromResource(string resourceName)
		{
			try
			{
				Assembly assm = System.Reflection.Assembly.GetExecutingAssembly();
				Stream stream =
					assm.GetManifestResourceStream(assm.GetName().Name +
												   "." + resourceName);
				if (stream == null)
				{
					throw new NullReferenceException("Cannot find the view resource " + resourceName);
				}
				StreamReader sr = new StreamReader(stream);
				return sr.ReadToEnd();
			}
			catch (Exception exception)
			{
				ErrorForm.DumpException(null, "Failed to load string from resource in jalsaRenOutlokAddin", exception);
				return null;
			}
		}

		/// <summary>
		/// Returns translated resource referenced by translate id.
		/// </summary>
		public static string LocalTranslate(string translateKey)
		{
			// Always looks up keys in the assembly that holds Connect, whatever the caller's type.
			return LangResource.GetResourceString(typeof(dorveTra.Connect).Assembly, translateKey);
		}

		public static string Translate(Type type, string translateKey)
		{
			// Looks up the key in the assembly of the given type; a null type throws before any
			// lookup.
			return LangResource.GetResourceString(type.Assembly, translateKey);
		}
	}
}
