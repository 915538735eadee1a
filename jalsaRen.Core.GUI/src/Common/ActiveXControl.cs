/*
 * Base WinForms control that hosts WPF content built in another assembly. The static constructor
 * creates an InMemoryAssemblyResolver once for the type, before any instance exists.
 * CreateActiveXGridHost invokes a named method of ActiveXControlsFactory through a
 * DomainProxyBase, turns the returned native handle contract into a WPF element, and wraps it in a
 * docked host that passes Ctrl and Shift key combinations on to that element.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using jalsaRen.Core.Enums;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Proxy;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Skype;

namespace jalsaRen.Core.GUI.Common
{
    public class ActiveXControl : System.Windows.Forms.UserControl
    {
        static ActiveXControl()
        {
            // The instance is not kept; only creating it matters here.
            new InMemoryAssemblyResolver();
        }

        /// <summary>
        /// Creates the dxgrid control (must be called from main addin dll).
        /// </summary>
        protected ElementHost CreateActiveXGridHost(string methodName, object[] parameters, Type[] parameterTypes)
        {
            var domainProxyBase = new DomainProxyBase("jalsaRen-CRM Outlook Addin");

            // The result is cast to INativeHandleContract, so a factory method that returns
            // anything else throws an invalid cast.
            var externalDialogOwnerProvider = (INativeHandleContract)domainProxyBase.InvokeMethod("jalsaRen.Core.Office", "jalsaRen.Core.Office.ActiveXControlsFactory", methodName, parameters, parameterTypes, true);
            var winActiveXControlsFactory = FrameworkElementAdapters.ContractToViewAdapter(externalDialogOwnerProvider);

            return new KeyDownElementHost
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                Child = (UIElement)winActiveXControlsFactory
            };
        }

        private class KeyDownElementHost : ElementHost
        {
            protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
            {
                // Marking Ctrl and Shift combinations as input keys keeps WinForms from handling
                // them as dialog keys, so they reach the hosted WPF content.
                if (e.Control || e.Shift)
                {
                    e.IsInputKey = true;
                }

                base.OnPreviewKeyDown(e);
            }
        }
    }
}
