// The generated ThisDocument.Designer.cs asks the host for Word's Application in VSTO 2005's form
// (GetHostObject(typeName, cookie, out hostObject)), which the runtime stand-in gives as an extension method.
global using static Microsoft.VisualStudio.Tools.Applications.Runtime.HostItemProviderExtensions;
