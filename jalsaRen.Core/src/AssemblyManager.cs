/*
 * Finds DLL files in a fixed directory and wraps each loaded assembly in a wrapper type whose
 * constructor takes an Assembly, returning the wrapper as T. Assemblies lists the candidate files
 * that match the optional prefix, and the two load methods take a bare file name or a full path.
 * When loading fails with a ReflectionTypeLoadException, each loader exception is logged before
 * the exception is rethrown.
 */
using System;
using System.IO;
using System.Reflection;

namespace jalsaRen.Core
{
	public class AssemblyManager<T> : MarshalByRefObject
	{
		private readonly Type assemblyWrapperType;
		private readonly string directory;
		private readonly string prefix;

		public AssemblyManager(string directory, Type assemblyWrapper, string prefix = null)
		{
			if (string.IsNullOrEmpty(directory))
			{
				throw new ArgumentNullException(nameof(directory));
			}
			if (assemblyWrapper == null)
			{
				throw new ArgumentNullException(nameof(assemblyWrapper));
			}

			this.directory = directory;
			this.prefix = prefix;

			assemblyWrapperType = assemblyWrapper;

		}

		public string[] Assemblies
		{
			get
			{
				if (string.IsNullOrEmpty(directory))
				{
					return new string[] { };
				}

				if (!Directory.Exists(directory))
				{
					throw new InvalidOperationException("Directory '" + directory + "' does not exist");
				}

				// With a null prefix the pattern is "*.dll"; with prefix "Plugin" it becomes
				// "Plugin*.dll".
				return Directory.GetFiles(directory, prefix + "*.dll");
			}
		}

		public T LoadAssemblyByFileName(string fileName)
		{
			return LoadAssembly(Path.Combine(directory, fileName));
		}

		public T LoadAssembly(string filePath)
		{
			try
			{
				ConstructorInfo constructor =
					assemblyWrapperType.GetConstructor(new Type[] { typeof(Assembly) });
				if (constructor == null)
				{
					throw new Exception("The wrapper does not contain needed constructor");
				}

				// The file is only read for its identity; Assembly.Load then resolves the assembly
				// by that full name.
				var assembly = Assembly.Load(AssemblyName.GetAssemblyName(filePath).FullName);
				T instantiator = (T)constructor.Invoke(new object[] { assembly });
				if (instantiator == null)
				{
					throw new Exception(string.Format("The wrapper is not a {0}.", typeof(T)));
				}

				return instantiator;
			}
			catch (ReflectionTypeLoadException e)
			{
				// Counting starts at 1 so the logged loader exceptions are labelled in order.
				int i = 1;
				foreach (Exception ex in e.LoaderExceptions)
				{
					Logger.LogError(string.Format("Loader exception {0}:", i), ex);
					i++;
				}
				throw;
			}
		}
	}
}
