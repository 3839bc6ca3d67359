using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.XamlTypeInfo;

namespace TermBridge.App.TermBridge_App_XamlTypeInfo;

/// <summary>
/// The app's XAML metadata. App.xaml uses WinUI's own types alone, and the window and pages are
/// built in code, so the WinUI controls provider resolves every type.
/// </summary>
[global::WinRT.WinRTExposedType(typeof(global::WinRT.TermBridge_AppVtableClasses.TermBridge_App_TermBridge_App_XamlTypeInfo_XamlMetaDataProviderWinRTTypeDetails))]
internal sealed partial class XamlMetaDataProvider : IXamlMetadataProvider
{
    private readonly XamlControlsXamlMetaDataProvider controls;

    public XamlMetaDataProvider()
    {
        XamlControlsXamlMetaDataProvider.Initialize();
        controls = new XamlControlsXamlMetaDataProvider();
    }

    public IXamlType GetXamlType(Type type) => controls.GetXamlType(type);

    public IXamlType GetXamlType(string fullName) => controls.GetXamlType(fullName);

    public XmlnsDefinition[] GetXmlnsDefinitions() => controls.GetXmlnsDefinitions();
}
