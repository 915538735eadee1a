/*
 * Declares the COM-visible dispatch contract through which a host asks for assemblies to be
 * preloaded for a chosen target process.
 */
using System;
using System.Runtime.InteropServices;

namespace jalsaRen.AssemblyLoader
{
	[ComVisible(true)]
	public enum TargetProcess
	{
		Outlook = 1,
		Word,
		Excel
	};

	[Guid("8B62401B-DF2E-4b54-8F74-FBC359FCB1AD")]
    	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPreloader
	{
		[DispId(1)]
		void PreloadAssemblies(TargetProcess process);
	}
}
