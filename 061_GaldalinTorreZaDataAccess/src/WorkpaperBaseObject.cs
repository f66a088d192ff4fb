using System;
using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Base for workpaper parts that wrap one XML node and a parent part. A part is registered in
	/// the shared bookmark dictionary under BookmarkName, and removal always goes through Remove so
	/// that parent, dictionary and XML stay in step.
	/// </summary>
	public class WorkpaperBaseObject
	{
		//base class from which all other workpaper objects should be derived.
		private System.Xml.XmlNode m_xmlNodeData = null;
		private WorkpaperBaseObject m_objParent = null;
		private string m_strBookmarkName;
		private string m_strID = string.Empty;
	
		/// <summary>
		/// Default constructor for the WorkpaperBaseObject class.
		/// </summary>
		public WorkpaperBaseObject()
		{
			using (FunctionTimer timer = new FunctionTimer(5))
			{
				//nothing
			}
		}
		//constructor
		public WorkpaperBaseObject(WorkpaperBaseObject objParent)
		{
			using (FunctionTimer timer = new FunctionTimer(5, "parent"))
			{
				m_objParent = objParent;
			}
		}
		public WorkpaperBaseObject(string strID, WorkpaperBaseObject objParent)
		{
			using (FunctionTimer timer = new FunctionTimer(5, strID))
			{
				m_strID = strID;
				m_objParent = objParent;
			}
		}
		public WorkpaperBaseObject(ref System.Xml.XmlNode nodeData, WorkpaperBaseObject objParent)
		{
			// Reads nodeData.OuterXml before storing it, so a null node throws here rather than
			// later.
			using (FunctionTimer timer = new FunctionTimer(5, nodeData.OuterXml))
			{
				m_xmlNodeData = nodeData;
				m_objParent = objParent;
			}
		}
		public virtual string ID
		{
			get
			{
				return m_strID;
			}
			set
			{
				m_strID = value;
			}
		}
		//properties
		public System.Xml.XmlNode XmlNodeData
		{
			get{return m_xmlNodeData;}
			set{m_xmlNodeData = value;}
		}
		protected WorkpaperBaseObject Parent
		{
			get{return m_objParent;}
			set{m_objParent = value;}
		}
		public string BookmarkName
		{
			get
			{
				// The name is computed lazily and cached. An empty result is cached too, because
				// only null triggers a recalculation.
				if (m_strBookmarkName == null)
				{
					m_strBookmarkName = CalculateBookmarkName();
				}
				return m_strBookmarkName;
			}
			set
			{
				// Setting the name registers this object under it at once. The old name is not
				// removed from the dictionary.
				m_strBookmarkName = value;
				AddBookmarkToDictionary();
			}
		}
		internal virtual string CalculateBookmarkName()
		{
			return string.Empty;
		}
		protected virtual void ReadFromXML()
		{
			//Hooks up the BookmarkName member variable with the information
			//  present in the Xml data file.
			AddBookmarkToDictionary();
		}
		/// <summary>
		/// Order matters. Validation runs first so nothing is detached if it throws. The parent
		/// then drops its reference, and only then are the XML node and bookmark removed.
		/// </summary>
		public virtual void Remove()
		{
			using (FunctionTimer timer = new FunctionTimer(5, this.ID))
			{
				try
				{
					//do a validation to ensure that removal of this object won't
					//  cause the Xml data file to be left in an invalid state.
					//  throw an exception if it would.
					RemovalValidation();
					if (m_objParent != null)
						Parent.RemoveChild(this);
					InternalRemove();
				}
				catch (Exception exc)
				{
					GaldalinTrace.WriteException(exc);
					throw;
				}
			}
		}
		internal virtual void RemovalValidation()
		{
			//do nothing; derived classes may override
		}
        internal virtual void RemoveChild(WorkpaperBaseObject objChild)
		{
			//do nothing; derived classes may override
		}
		internal virtual void InternalRemove()
		{
			XmlNode nodeParent;

			//this function should ONLY be called by the Parent class
			//   instead, call the method "Remove".  This way, we are
			//   guaranteed that the correct interaction occurs between
			//   parent and child.
			using (FunctionTimer timer = new FunctionTimer(5, this.ID))
			{
				try
				{
					// The bookmark must be deleted before the name is blanked, or the dictionary
					// entry could no longer be found.
					if (BookmarkName != null && BookmarkName != string.Empty)
						DeleteBookmarkFromDictionary();
					m_objParent = null;
					m_strBookmarkName = string.Empty;
					// Assumes the node is still attached. A node that is already detached or null
					// throws here, after the parent link has been cleared.
					nodeParent = m_xmlNodeData.ParentNode;
					nodeParent.RemoveChild(m_xmlNodeData);
					m_xmlNodeData = null;
				}
				catch (Exception exc)
				{
					GaldalinTrace.WriteException(exc);
					throw;
				}
			}
		}
		internal virtual void AddBookmarkToDictionary()
		{
			try
			{
				if (!string.IsNullOrEmpty(BookmarkName))
					WorkpaperDataAccess.WorkpaperDAInstance.AddObjectToBookmarkDictionary(BookmarkName, this);
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
		internal virtual void DeleteBookmarkFromDictionary()
		{
			try
			{
				if (!string.IsNullOrEmpty(BookmarkName))
					WorkpaperDataAccess.WorkpaperDAInstance.DeleteObjectFromBookmarkDictionary(BookmarkName);
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
		internal virtual bool DoesObjectExistInDictionary()
		{
			try
			{
				if (!string.IsNullOrEmpty(BookmarkName))
				{
					if( WorkpaperDataAccess.WorkpaperDAInstance.DoesObjectExistInDictionary(BookmarkName) == true)
						return true;
					else
						return false;
				}
				else
					return false;
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				// Any lookup failure is traced and reported as "not present" instead of being
				// rethrown.
				return false;
			}
		}
	}
}
