/*
 * Registers two lookups with the WinRT ComWrappers support when the module loads, so that two list
 * types from System.Collections.Specialized can be passed to WinRT. For those types it supplies
 * the IList and IEnumerable interface entries and reports IBindableVector as the runtime class
 * name. Any other type gets null from both lookups.
 */
namespace WinRT.TermBridge_AppGenericHelpers;

/// <summary>A class responsible for registering all generic vtables needed by <c>TermBridge.App</c>.</summary>
internal static class GlobalVtableLookup
{
    [global::System.Runtime.CompilerServices.ModuleInitializer]
    internal static void InitializeGlobalVtableLookup()
    {
        ComWrappersSupport.RegisterTypeComInterfaceEntriesLookup(LookupVtableEntries);
        ComWrappersSupport.RegisterTypeRuntimeClassNameLookup(LookupRuntimeClassName);
    }

    private static global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry[] LookupVtableEntries(global::System.Type type)
    {
        // Matches on Type.ToString(), the full type name, so only these exact non-generic types
        // match.
        switch (type.ToString())
        {
            case "System.Collections.Specialized.ReadOnlyList" or "System.Collections.Specialized.SingleItemReadOnlyList":
                return [
                    new() { IID = global::ABI.System.Collections.IListMethods.IID, Vtable = global::ABI.System.Collections.IListMethods.AbiToProjectionVftablePtr },
                    new() { IID = global::ABI.System.Collections.IEnumerableMethods.IID, Vtable = global::ABI.System.Collections.IEnumerableMethods.AbiToProjectionVftablePtr },
                ];
            default:
                return null;
        }
    }

    private static string LookupRuntimeClassName(global::System.Type type)
    {
        switch (type.ToString())
        {
            case "System.Collections.Specialized.ReadOnlyList" or "System.Collections.Specialized.SingleItemReadOnlyList":
                // Both types are presented to XAML as a bindable vector.
                return "Microsoft.UI.Xaml.Interop.IBindableVector";
            default:
                return null;
        }
    }
}
