/*
 * Remotable service that hands module and assembly resources to callers in another process. Each
 * public method runs its lookup inside a MethodProfiler scope labelled with the call name and its
 * arguments. Images are turned into byte arrays so they travel as plain data. String lookups first
 * set the current culture from the application settings.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Xml.Serialization;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Profiling;

namespace jalsaRen.Core.Remoting {
	[XmlRoot("Resources", Namespace="jalsaRen.Remotable")]
	public class Resources : MarshalByRefObject, IRemotable {
		public string GetModuleResourceString(string parentId, string resourceKey) {
			string result;

			using (new MethodProfiler(String.Format("GetModuleResourceString({0}, {1})", parentId, resourceKey))) {
				// Done before the lookup so the module string is resolved in the culture the
				// application settings name.
				ApplicationSettings.SetCurrentCulture();
				result = ModuleManager.Instance.GetModuleResourceString(parentId, resourceKey);
			}

			return result;
		}

		public TableDefinition GetModuleTableDefinition(string tableName) {
			TableDefinition result;

			using (new MethodProfiler(String.Format("GetModuleTableDefinition({0})", tableName))) {
				result = ModuleManager.Instance.GetTableDefinition(tableName);
			}

			return result;
		}

		public byte[] GetModuleIcon(string parentId, FormIconType type) {
			byte[] result;

			using (new MethodProfiler(String.Format("GetModuleIcon({0}, {1})", parentId, type))) {
				result = Icon2ByteArray(ModuleManager.Instance.GetIcon(parentId, type));
			}

			return result;
		}

		public string GetAssemblyResourceString(string assemblyName, string resourceKey) {
			string result;

			using (new MethodProfiler(String.Format("GetAssemblyResourceString({0}, {1})", assemblyName, resourceKey))) {
				ApplicationSettings.SetCurrentCulture();
				// Loads the assembly by its display name on each call; a name that cannot be
				// resolved throws out of this method.
				Assembly ass = Assembly.Load(assemblyName);
				result = LangResource.GetResourceString(ass, resourceKey);
			}

			return result;
		}

		public byte[] GetResourceManagerBitmap(string name) {
			byte[] result;

			using (new MethodProfiler(String.Format("GetResourceManagerBitmap({0})", name))) {
				result = Bitmap2ByteArray(jalsaRen.Resources.ResourceManager.Instance.GetBitmap(name));
			}
			
			return result;
		}

		public byte[] GetResourceManagerIcon(string name) {
			byte[] result;

			using (new MethodProfiler(String.Format("GetResourceManagerIcon({0})", name))) {
				// The resource manager's GetIcon returns a bitmap here, so icons from this path
				// are encoded as BMP. GetModuleIcon differs: it saves an Icon in icon format.
				result = Bitmap2ByteArray(jalsaRen.Resources.ResourceManager.Instance.GetIcon(name));
			}
			
			return result;
		}

		private byte[] Bitmap2ByteArray(Bitmap bitMap) {
			MemoryStream ms = new MemoryStream();
			// The caller must decode these bytes as a BMP image.
			bitMap.Save(ms, ImageFormat.Bmp);
			return ms.GetBuffer();
		}

		private byte[] Icon2ByteArray(Icon icon) {
			MemoryStream ms = new MemoryStream();
			icon.Save(ms);
			return ms.GetBuffer();
		}

		public bool Ping() {
			return true;
		}
	}
}
