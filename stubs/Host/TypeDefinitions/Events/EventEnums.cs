// Stand-in for the host program: the enums of its message and application-event model.
// The plug-ins spell many members several ways; spellings that mean one thing share one value.
namespace DortaTor.TypeDefinitions.Events
{
    public enum EInterPlugInMessageType
    {
        UpdatePrm,
        UpdateCrm,
        DeletePrm,
        DeleteCrm,
        CheckForAction,
        IsSigmaStudio,
        IsSystemBuilder
    }

    public enum EApplicationOperation
    {
        None,
        New,
        ProjectNew = New,
        Open,
        ProjectOpen = Open,
        Save,
        SaveAs,
        ApplicationClosing,
        ApplicationClosed,
        DocumentClosingAll,
        Removed,
        RemoveSubgraph = Removed,
        PRE_BUILD,
        SetupCompiledArtifacts = PRE_BUILD,
        EditorBuildAndDownload2 = PRE_BUILD,
        BOOTUP_COMPLETE,
        DiscoverStart,
        ClearDiscoverProperties,
        ClearErrors
    }

    public enum EProjectState
    {
        Unloaded,
        OFFLINE,
        Opening,
        Loading,
        Running,
        Discovery,
        EProjectState_LookingForNodes,
        EProjectState_UIPrediscovery,
        EProjectState_CrossbarDiag_PrepChanges
    }

    public enum EApplicationEventType
    {
        ApplicationMessage,
        BuildStart,
        CompilationStart,
        DebugStart
    }
}
