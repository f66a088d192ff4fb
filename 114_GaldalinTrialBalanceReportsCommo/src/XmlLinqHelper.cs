/*
 * Static helpers that build XElements, add or copy attributes, merge lists under a new parent and
 * save an element compressed; merge and compress trace any exception, then rethrow it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
	public static class XmlLinqHelper
	{
		[ExceptionTrace]
		public static XElement CreateXElement(string elementName)
		{
			return new XElement(elementName);
		}
		[ExceptionTrace]
		public static XElement AddAttribute(XElement element, string attributeName, string attributeValue)
		{
			// XElement.Add throws if the name already exists; the same element is returned for
			// chaining.
			element.Add(new XAttribute(attributeName, attributeValue));
			return element;
		}
		[ExceptionTrace]
		public static void CopyAttribute(XElement sourceElement, XElement targetElement, string sourceAttributeName, string targetAttributeName)
		{
			// An existing target attribute is never overwritten; a missing or empty source copies
			// nothing.
			if ((sourceElement.Attribute(sourceAttributeName) != null)
				&& (!string.IsNullOrEmpty(sourceElement.Attribute(sourceAttributeName).Value))
				&& targetElement.Attribute(targetAttributeName) == null)
			{
				targetElement.Add(new XAttribute(targetAttributeName, sourceElement.Attribute(sourceAttributeName).Value));
			}
		}
		[ExceptionTrace]
		public static XElement MergeXElements(List<XElement> elementList, string parentElementName)
		{
			// The timer label records the list size, zero for a null list.
			using (var timer = new FunctionTimer(string.Format("count={0}", elementList == null ? 0 : elementList.Count)))
			{
				try
				{
					XElement mergedElement = new XElement(parentElementName);
					if (elementList != null)
					{
						foreach (XElement indexXelement in elementList)
						{
							// Each child is added as a deep copy, leaving the source elements
							// unchanged.
							mergedElement.Add(new XElement(indexXelement));
						}
					}
					return mergedElement;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		[ExceptionTrace]
		public static void CompressXElement(XElement element, Stream compressedOutputStream)
		{
			try
			{
				using (Stream memoryStream = LargeStreamFactory.CreateStream())
				{
					element.Save(memoryStream, SaveOptions.DisableFormatting);
					memoryStream.Flush();
					// Rewinding lets Compress read the whole saved XML instead of starting at its
					// end.
					memoryStream.Seek(0, SeekOrigin.Begin);
					// Compress it
					CompressionHelper.Compress(memoryStream, compressedOutputStream);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

	}

}
