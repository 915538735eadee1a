using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyProduct("jalsaRenCRM")]
[assembly: AssemblyCopyright("Copyright (c) Northwind Software s.r.o.")]
[assembly: AssemblyTrademark("jalsaRenCRM (R)")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyTitle("Service starter")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.  If you need to access a type in this assembly from
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("b518ff8b-0978-43df-99a4-c7e9f7be8426")]

// Version information for an assembly consists of the following four values:
//
//		Major Version
//		Minor Version 
//		Build Number
//		Revision
//
[assembly: AssemblyVersion("7.4.0.164")]
