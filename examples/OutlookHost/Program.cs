// Example host (not part of the product): plays the part of Outlook, or with -excel of Excel, for the add-in.
// It creates the stand-in application, creates the add-in's Connect and calls it the way Office does
// (OnConnection, OnAddInsUpdate, OnStartupComplete, GetCustomUI), then shows the ribbon's buttons and prints the tags
// of those shown; a click calls the add-in's callback. "-click TAG" clicks one control at start, "-exit-after N"
// closes after N seconds.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using jalsaRen.Core.Office.Interop.Extensibility;
using jalsaRen.Core.Office.Interop.Ribbon;

namespace OutlookHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            // Outlook's loader runs the add-in in an application domain of its own, which the add-in knows by name
            // (its remoting ping answers only there): the host runs itself again in such a domain.
            if (AppDomain.CurrentDomain.IsDefaultAppDomain() && !args.Contains("-excel"))
            {
                AppDomain addinDomain = AppDomain.CreateDomain("jalsaRen-CRM Outlook Addin", null, AppDomain.CurrentDomain.SetupInformation);
                return addinDomain.ExecuteAssembly(typeof(Program).Assembly.Location, args);
            }
            bool excel = args.Contains("-excel");
            string click = ArgumentAfter(args, "-click");
            string exitAfter = ArgumentAfter(args, "-exit-after");

            if (!excel)
            {
                RegisterOutlook();
            }

            object application;
            object context;
            string ribbonId;
            IDTExtensibility2 addin;
            if (excel)
            {
                var excelApplication = new Microsoft.Office.Interop.Excel.ApplicationClass();
                application = context = excelApplication;
                ribbonId = "Microsoft.Excel.Workbook";
                addin = new jalsaRen.Core.Office.Addins.ExcelAddin.Connect();
            }
            else
            {
                var outlookApplication = new Microsoft.Office.Interop.Outlook.Application();
                application = outlookApplication;
                context = outlookApplication.ActiveExplorer();
                ribbonId = "Microsoft.Outlook.Explorer";
                addin = new jalsaRen.Core.Office.Addins.OutlookAddin.Connect();
            }

            Array custom = new object[0];
            addin.OnConnection(application, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            addin.OnAddInsUpdate(ref custom);
            addin.OnStartupComplete(ref custom);
            string customUI = ((IRibbonExtensibility)addin).GetCustomUI(ribbonId);
            Console.WriteLine("GetCustomUI(" + ribbonId + "): " + (customUI == null ? "none" : customUI.Length + " characters"));

            var ribbon = new HostRibbon(addin, context, customUI);
            if (context is Microsoft.Office.Interop.Outlook.Explorer explorer)
            {
                explorer.Handle = ribbon.Handle;
            }
            ribbon.Text = excel ? "Excel (stand-in)" : "Outlook (stand-in)";
            if (exitAfter != null)
            {
                var timer = new Timer { Interval = int.Parse(exitAfter) * 1000 };
                // One form a tick, the topmost first: a modal dialog's loop must end before the forms under it close.
                timer.Tick += (s, e) =>
                {
                    timer.Interval = 500;
                    Form last = Application.OpenForms.Cast<Form>().LastOrDefault();
                    if (last == null) timer.Stop(); else last.Close();
                };
                timer.Start();
            }
            if (click != null)
            {
                ribbon.Shown += (s, e) => ribbon.BeginInvoke(new Action(() => ribbon.Click(click)));
            }
            Application.Run(ribbon);

            addin.OnBeginShutdown(ref custom);
            addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            // Office ends its process when it quits, whatever threads the add-in still runs (its start-up may still
            // wait for the sign-up).
            Environment.Exit(ribbon.Failures);
            return ribbon.Failures;
        }

        /// <summary>
        /// An installed Outlook is found through its InstallRoot key and the version of OUTLOOK.EXE there: the host
        /// registers its own folder, where the build puts a copy of the host under that name (version 16.0).
        /// </summary>
        private static void RegisterOutlook()
        {
            try
            {
                using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Office\16.0\Outlook\InstallRoot"))
                {
                    key.SetValue("Path", AppDomain.CurrentDomain.BaseDirectory);
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Without rights to the machine's registry the add-in finds no Outlook and takes the oldest version's path.
                Console.WriteLine("Outlook not registered (no rights to the machine registry)");
            }
        }

        private static string ArgumentAfter(string[] args, string name)
        {
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        }
    }

    /// <summary>The host's ribbon: the controls of the ribbon XML as plain buttons that call the add-in.</summary>
    internal class HostRibbon : Form, IRibbonUI
    {
        private static readonly string[] _buttonKinds = { "button", "toggleButton", "checkBox", "dynamicMenu", "comboBox" };
        private readonly object addin;
        private readonly object context;
        private readonly Dictionary<string, (XElement Element, Control Control)> controls = new Dictionary<string, (XElement, Control)>();
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

        public int Failures { get; private set; }

        /// <summary>Whether the last callback (not those it made in turn) threw.</summary>
        private bool lastCallFailed;

        public HostRibbon(object addin, object context, string customUI)
        {
            this.addin = addin;
            this.context = context;
            Size = new Size(900, 500);
            Controls.Add(panel);
            if (customUI == null)
            {
                return;
            }

            XElement root = XElement.Parse(customUI);
            XNamespace ns = root.Name.Namespace;
            foreach (XElement element in root.Descendants().Where(e => _buttonKinds.Contains(e.Name.LocalName) && !e.Ancestors(ns + "contextMenus").Any()))
            {
                var button = new Button { AutoSize = true, Tag = element };
                button.Click += (s, e) => OnAction(element);
                controls[(string)element.Attribute("id")] = (element, button);
                panel.Controls.Add(button);
            }
            string onLoad = (string)root.Attribute("onLoad");
            if (onLoad != null)
            {
                Call(onLoad, this);
            }
            Invalidate();
            Shown += (s, e) => Console.WriteLine("Ribbon buttons shown: " + string.Join(" ",
                controls.Values.Where(c => c.Control.Visible).Select(c => (string)c.Element.Attribute("tag")).Distinct()));
        }

        /// <summary>Clicks the control with this tag or id; "MENU/ITEM" clicks an item of a dynamic menu.</summary>
        public new void Click(string tagOrId)
        {
            string[] path = tagOrId.Split('/');
            var found = controls.Values.FirstOrDefault(c => IsNamed(c.Element, path[0]));
            XElement element = found.Element;
            if (element != null && path.Length > 1)
            {
                var content = Call((string)element.Attribute("getContent"), CreateControl(element)) as string;
                element = content == null ? null : XElement.Parse(content).Descendants().FirstOrDefault(e => IsNamed(e, path[1]));
            }
            if (element == null)
            {
                Console.WriteLine("No control " + tagOrId);
                Failures++;
                return;
            }
            OnAction(element);
        }

        private static bool IsNamed(XElement element, string tagOrId)
        {
            return (string)element.Attribute("tag") == tagOrId || (string)element.Attribute("id") == tagOrId;
        }

        private void OnAction(XElement element)
        {
            IRibbonControl control = CreateControl(element);
            string getContent = (string)element.Attribute("getContent");
            if (getContent != null)
            {
                // A dynamic menu: its content is asked for now and shown as a drop-down menu.
                var content = Call(getContent, control) as string;
                var menu = new ContextMenuStrip();
                if (content != null)
                {
                    foreach (XElement item in XElement.Parse(content).Elements().Where(e => e.Attribute("onAction") != null))
                    {
                        XElement menuItem = item;
                        menu.Items.Add((string)item.Attribute("label") ?? (string)item.Attribute("id"), null, (s, e) => OnAction(menuItem));
                    }
                }
                menu.Show(this, PointToClient(Cursor.Position));
                return;
            }
            string onAction = (string)element.Attribute("onAction") ?? (string)element.Attribute("onChange");
            if (onAction == null)
            {
                return;
            }
            bool pressed = element.Name.LocalName == "toggleButton" || element.Name.LocalName == "checkBox"
                ? !(Call((string)element.Attribute("getPressed"), control) as bool? ?? false)
                : false;
            Call(onAction, control, pressed);
            Console.WriteLine(onAction + "(" + control.Tag + ")" + (lastCallFailed ? " failed" : " done"));
        }

        private IRibbonControl CreateControl(XElement element)
        {
            return new HostRibbonControl((string)element.Attribute("id"), (string)element.Attribute("tag"), context);
        }

        /// <summary>Calls a callback of the add-in by name with the arguments its signature takes.</summary>
        private object Call(string name, IRibbonControl control, bool pressed = false)
        {
            return Call(name, (object)control, pressed);
        }

        private object Call(string name, object first, bool pressed = false)
        {
            if (name == null)
            {
                return null;
            }
            MethodInfo method = addin.GetType().GetMethods().FirstOrDefault(m => m.Name == name);
            if (method == null)
            {
                Console.WriteLine("Callback " + name + " is missing");
                Failures++;
                return null;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] arguments = new object[parameters.Length];
            arguments[0] = first;
            for (int i = 1; i < parameters.Length; i++)
            {
                Type type = parameters[i].ParameterType.IsByRef ? parameters[i].ParameterType.GetElementType() : parameters[i].ParameterType;
                arguments[i] = type == typeof(bool) ? (object)pressed : type == typeof(string) ? string.Empty : Activator.CreateInstance(type);
            }
            try
            {
                object result = method.Invoke(addin, arguments);
                lastCallFailed = false;
                return result;
            }
            catch (TargetInvocationException ex)
            {
                Console.WriteLine("Callback " + name + " failed: " + ex.InnerException);
                Failures++;
                lastCallFailed = true;
                return null;
            }
        }

        #region IRibbonUI

        public new void Invalidate()
        {
            foreach (string id in controls.Keys.ToList())
            {
                InvalidateControl(id);
            }
        }

        public void InvalidateControl(string ControlID)
        {
            if (!controls.TryGetValue(ControlID, out var entry))
            {
                return;
            }
            IRibbonControl control = CreateControl(entry.Element);
            // As in Office, a control shows only while its group shows too, and a hidden control is asked nothing else.
            XElement group = entry.Element.Ancestors(entry.Element.Name.Namespace + "group").FirstOrDefault();
            bool visible = IsVisible(entry.Element, control) && (group == null || IsVisible(group, CreateControl(group)));
            entry.Control.Visible = visible;
            if (!visible)
            {
                return;
            }
            string getLabel = (string)entry.Element.Attribute("getLabel");
            entry.Control.Text = (getLabel != null ? Call(getLabel, control) as string : null) ?? (string)entry.Element.Attribute("label") ?? ControlID;
            string getEnabled = (string)entry.Element.Attribute("getEnabled");
            entry.Control.Enabled = getEnabled == null || (Call(getEnabled, control) as bool? ?? false);
        }

        private bool IsVisible(XElement element, IRibbonControl control)
        {
            string getVisible = (string)element.Attribute("getVisible");
            return getVisible == null || (Call(getVisible, control) as bool? ?? false);
        }

        public void ActivateTab(string ControlID)
        {
        }

        #endregion
    }

    internal class HostRibbonControl : IRibbonControl
    {
        public HostRibbonControl(string id, string tag, object context)
        {
            Id = id;
            Tag = tag;
            Context = context;
        }

        public string Id { get; }
        public object Context { get; }
        public string Tag { get; }
    }
}
