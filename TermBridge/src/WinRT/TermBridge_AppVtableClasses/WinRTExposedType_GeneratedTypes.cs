/*
 * For each type named by a WinRTExposedType attribute, lists the COM interface entries that type
 * exposes to WinRT. Each class returns an array that pairs an interface IID with the vtable
 * mapping ABI calls onto the managed projection. The App entry is the one named by the App class's
 * attribute. The others cover the main window's component connector and the XAML type-info
 * classes.
 */
namespace WinRT.TermBridge_AppVtableClasses
{
    /// <summary>
    /// Exposes only IXamlMember, for the member class in the XAML type info.
    /// </summary>
    internal sealed unsafe class TermBridge_App_TermBridge_App_XamlTypeInfo_XamlMemberWinRTTypeDetails : global::WinRT.IWinRTExposedTypeDetails
    {
        public global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry[] GetExposedInterfaces() => [
 new() { IID = global::ABI.Microsoft.UI.Xaml.Markup.IXamlMemberMethods.IID, Vtable = global::ABI.Microsoft.UI.Xaml.Markup.IXamlMemberMethods.AbiToProjectionVftablePtr },
        ];
    }
    /// <summary>
    /// The main window exposes only IComponentConnector, the interface that connects elements
    /// loaded from XAML to the window.
    /// </summary>
    internal sealed unsafe class TermBridge_App_MainWindowWinRTTypeDetails : global::WinRT.IWinRTExposedTypeDetails
    {
        public global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry[] GetExposedInterfaces() => [
                new() { IID = global::ABI.Microsoft.UI.Xaml.Markup.IComponentConnectorMethods.IID, Vtable = global::ABI.Microsoft.UI.Xaml.Markup.IComponentConnectorMethods.AbiToProjectionVftablePtr },
        ];
    }
    /// <summary>
    /// Exposes IXamlType for the wrapper around system base types.
    /// </summary>
    internal sealed unsafe class TermBridge_App_TermBridge_App_XamlTypeInfo_XamlSystemBaseTypeWinRTTypeDetails : global::WinRT.IWinRTExposedTypeDetails
    {
        public global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry[] GetExposedInterfaces() => [
                new() { IID = global::ABI.Microsoft.UI.Xaml.Markup.IXamlTypeMethods.IID, Vtable = global::ABI.Microsoft.UI.Xaml.Markup.IXamlTypeMethods.AbiToProjectionVftablePtr },
        ];
    }
    /// <summary>
    /// Two entries. IApplicationOverrides lets the framework call the app's overrides, such as
    /// OnLaunched. IXamlMetadataProvider is the interface App implements by forwarding every call
    /// to its lazily created provider.
    /// </summary>
    internal sealed unsafe class TermBridge_App_AppWinRTTypeDetails : global::WinRT.IWinRTExposedTypeDetails
    {
        public global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry[] GetExposedInterfaces() => [
            new() { IID = global::ABI.Microsoft.UI.Xaml.IApplicationOverridesMethods.IID, Vtable = global::ABI.Microsoft.UI.Xaml.IApplicationOverridesMethods.AbiToProjectionVftablePtr },
            new() { IID = global::ABI.Microsoft.UI.Xaml.Markup.IXamlMetadataProviderMethods.IID, Vtable = global::ABI.Microsoft.UI.Xaml.Markup.IXamlMetadataProviderMethods.AbiToProjectionVftablePtr },
        ];
    }
    /// <summary>
    /// The provider exposes only IXamlMetadataProvider, the same interface App forwards to it.
    /// </summary>
    internal sealed unsafe class TermBridge_App_TermBridge_App_XamlTypeInfo_XamlMetaDataProviderWinRTTypeDetails : global::WinRT.IWinRTExposedTypeDetails
    {
        public global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry[] GetExposedInterfaces() => [
            new() { IID = global::ABI.Microsoft.UI.Xaml.Markup.IXamlMetadataProviderMethods.IID, Vtable = global::ABI.Microsoft.UI.Xaml.Markup.IXamlMetadataProviderMethods.AbiToProjectionVftablePtr },
        ];
    }
}
