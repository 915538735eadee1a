// Stand-in for the Outlook interop assembly (not the real library): event interfaces and delegates written
// from what this project calls. The in-memory Outlook classes implement them and raise the events.
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);
    public delegate void ApplicationEvents_11_NewMailEventHandler();
    public delegate void ApplicationEvents_11_NewMailExEventHandler(string EntryIDCollection);
    public delegate void ApplicationEvents_11_StartupEventHandler();
    public delegate void ApplicationEvents_11_QuitEventHandler();
    /// <summary>
    /// The interop spells this MAPILogonComplete, with the delegate
    /// ApplicationEvents_11_MAPILogonCompleteEventHandler, so code written against the Mapi
    /// spelling here will not compile against the real assembly.
    /// </summary>
    public delegate void ApplicationEvents_11_MapiLogonCompleteEventHandler();

    /// <summary>
    /// Only six of the Application events are declared here, while the interop interface also has
    /// events such as Reminder and AdvancedSearchComplete, so code built on this stub cannot
    /// subscribe to those.
    /// </summary>
    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        event ApplicationEvents_11_NewMailEventHandler NewMail;
        event ApplicationEvents_11_NewMailExEventHandler NewMailEx;
        event ApplicationEvents_11_StartupEventHandler Startup;
        event ApplicationEvents_11_QuitEventHandler Quit;
        event ApplicationEvents_11_MapiLogonCompleteEventHandler MapiLogonComplete;
    }

    public delegate void ExplorersEvents_NewExplorerEventHandler(Explorer Explorer);

    public interface ExplorersEvents_Event
    {
        event ExplorersEvents_NewExplorerEventHandler NewExplorer;
    }

    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

    public interface InspectorsEvents_Event
    {
        event InspectorsEvents_NewInspectorEventHandler NewInspector;
    }

    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
    public delegate void ExplorerEvents_10_FolderSwitchEventHandler();
    public delegate void ExplorerEvents_10_BeforeFolderSwitchEventHandler(object NewFolder, ref bool Cancel);
    public delegate void ExplorerEvents_10_CloseEventHandler();
    public delegate void ExplorerEvents_10_ActivateEventHandler();
    public delegate void ExplorerEvents_10_DeactivateEventHandler();

    public interface ExplorerEvents_10_Event
    {
        event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
        event ExplorerEvents_10_BeforeFolderSwitchEventHandler BeforeFolderSwitch;
        event ExplorerEvents_10_CloseEventHandler Close;
        event ExplorerEvents_10_ActivateEventHandler Activate;
        event ExplorerEvents_10_DeactivateEventHandler Deactivate;
    }

    public delegate void ExplorerEvents_SelectionChangeEventHandler();
    public delegate void ExplorerEvents_FolderSwitchEventHandler();
    public delegate void ExplorerEvents_CloseEventHandler();

    /// <summary>The older explorer event interface.</summary>
    public interface ExplorerEvents_Event
    {
        event ExplorerEvents_SelectionChangeEventHandler SelectionChange;
        event ExplorerEvents_FolderSwitchEventHandler FolderSwitch;
        event ExplorerEvents_CloseEventHandler Close;
    }

    public delegate void InspectorEvents_10_CloseEventHandler();
    public delegate void InspectorEvents_10_ActivateEventHandler();
    public delegate void InspectorEvents_10_DeactivateEventHandler();

    public interface InspectorEvents_10_Event
    {
        event InspectorEvents_10_CloseEventHandler Close;
        event InspectorEvents_10_ActivateEventHandler Activate;
        event InspectorEvents_10_DeactivateEventHandler Deactivate;
    }

    public delegate void InspectorEvents_CloseEventHandler();
    public delegate void InspectorEvents_ActivateEventHandler();

    /// <summary>The older inspector event interface.</summary>
    public interface InspectorEvents_Event
    {
        event InspectorEvents_CloseEventHandler Close;
        event InspectorEvents_ActivateEventHandler Activate;
    }

    public delegate void ItemsEvents_ItemAddEventHandler(object Item);
    public delegate void ItemsEvents_ItemChangeEventHandler(object Item);
    public delegate void ItemsEvents_ItemRemoveEventHandler();

    public interface ItemsEvents_Event
    {
        event ItemsEvents_ItemAddEventHandler ItemAdd;
        event ItemsEvents_ItemChangeEventHandler ItemChange;
        event ItemsEvents_ItemRemoveEventHandler ItemRemove;
    }

    public delegate void ItemEvents_10_OpenEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_CloseEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_WriteEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_ReadEventHandler();
    public delegate void ItemEvents_10_SendEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_PropertyChangeEventHandler(string Name);
    public delegate void ItemEvents_10_CustomPropertyChangeEventHandler(string Name);
    public delegate void ItemEvents_10_BeforeDeleteEventHandler(object Item, ref bool Cancel);
    public delegate void ItemEvents_10_ReplyEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_10_ReplyAllEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_10_ForwardEventHandler(object Forward, ref bool Cancel);
    public delegate void ItemEvents_10_UnloadEventHandler();

    public interface ItemEvents_10_Event
    {
        event ItemEvents_10_OpenEventHandler Open;
        event ItemEvents_10_CloseEventHandler Close;
        event ItemEvents_10_WriteEventHandler Write;
        event ItemEvents_10_ReadEventHandler Read;
        event ItemEvents_10_SendEventHandler Send;
        event ItemEvents_10_PropertyChangeEventHandler PropertyChange;
        event ItemEvents_10_CustomPropertyChangeEventHandler CustomPropertyChange;
        event ItemEvents_10_BeforeDeleteEventHandler BeforeDelete;
        event ItemEvents_10_ReplyEventHandler Reply;
        event ItemEvents_10_ReplyAllEventHandler ReplyAll;
        event ItemEvents_10_ForwardEventHandler Forward;
        event ItemEvents_10_UnloadEventHandler Unload;
    }
}
