/*
 * Handles custom document properties of legacy-format files through a COM object created by ProgID
 * and called late-bound through dynamic. Each method creates its own instance and forwards the
 * file and property arguments to it, so no state is kept between calls. If the ProgID is not
 * registered, GetTypeFromProgID returns null and CreateInstance throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.CommonLibrary.Office.Common
{
    public class LegacyCdpAccessor : ICdpAccessor
    {
        public object GetCustomDocumentProperty(string fileName, string propertyName)
        {
            dynamic dsoWrapper = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.Engagement.ComServer32.ComDsoFileWrapper"));
            return dsoWrapper.GetCustomDocumentProperty(fileName, propertyName);
        }

        public Dictionary<string, object> GetCustomDocumentProperties(string fileName)
        {
            dynamic dsoWrapper = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.Engagement.ComServer32.ComDsoFileWrapper"));
            object[] properties = dsoWrapper.GetAllCustomDocumentProperties(fileName);
            // The wrapper returns one flat array alternating name and value. Even positions are
            // names, and the i-th name pairs with index i*2+1, so ["A", 1, "B", 2] gives A→1 and
            // B→2. An empty array gives an empty dictionary, and a repeated name makes
            // ToDictionary throw.
            return properties.Where((o, i) => i % 2 == 0).Select((name, i) => new { Name = (string)name, Value = properties[i * 2 + 1] }).ToDictionary(p => p.Name, p => p.Value);
        }

        public void SetCustomDocumentProperty(string fileName, string propertyName, object propertyValue)
        {
            dynamic dsoWrapper = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.Engagement.ComServer32.ComDsoFileWrapper"));
            dsoWrapper.SetCustomDocumentProperty(fileName, propertyName, propertyValue);
        }

        public void SetCustomDocumentProperties(string fileName, Dictionary<string, object> properties)
        {
            dynamic dsoWrapper = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.Engagement.ComServer32.ComDsoFileWrapper"));
            // One wrapper instance serves every entry with one call each; an exception ends the
            // loop, and later entries are not attempted.
            foreach (var property in properties)
            {
                dsoWrapper.SetCustomDocumentProperty(fileName, property.Key, property.Value);
            }
        }

        public void DeleteCustomDocumentProperty(string fileName, string propertyName)
        {
            dynamic dsoWrapper = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.Engagement.ComServer32.ComDsoFileWrapper"));
            dsoWrapper.DeleteCustomDocumentProperty(fileName, propertyName);
        }

        public void DeleteCustomDocumentProperties(string fileName, string[] propertyNames)
        {
            dynamic dsoWrapper = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.Engagement.ComServer32.ComDsoFileWrapper"));
            var properties = new CustomPropertyValue[propertyNames.Length];
            for (var i = 0; i < propertyNames.Length; i++)
            {
                properties[i].PropertyName = propertyNames[i];
            }
            dsoWrapper.DeleteCustomDocumentProperty(fileName, out properties);
        }
    }
}
