/*
 * Assembly-only attribute carrying a single namespace string, fixed by its constructor and
 * readable through Namespace.
 */
using System;
 
namespace jalsaRen.Core.Attributes{
 
	[AttributeUsage(AttributeTargets.Assembly)]
	public class DefaultNamespace:Attribute{
		public DefaultNamespace(string defaultNamespace){
				Namespace = defaultNamespace;
			}
		
		public string Namespace { get; private set; }
	}
}
