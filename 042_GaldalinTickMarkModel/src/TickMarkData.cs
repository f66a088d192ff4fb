using System;
using System.Drawing;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TickMarkModel
{
    /// <summary>
    /// This class holds the tick mark data.
    /// </summary>
    public class TickMarkData
    {
        #region Member variable declaration.
        private string m_ID = string.Empty;
        private string m_Name = string.Empty;
        private string m_Description = string.Empty;
        private string m_ImageFileName = string.Empty;
        private byte[] m_ImageByte ;

        #endregion

        #region Public properties.

        /// <summary>
        /// Gets or sets the tick mark ID.
        /// </summary>
        public string ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        /// <summary>
        /// Gets or sets the tick mark name.
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Gets or sets the tick mark description.
        /// </summary>
        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
            }
        }

        /// <summary>
        /// Gets or sets the tick mark Image file name.
        /// </summary>
        public string ImageFileName
        {
            get
            {
                return m_ImageFileName;
            }
            set
            {
                m_ImageFileName = value;
            }
        }

        /// <summary>
        /// Gets theImage Byte from the file path and then caches into the object for reuse.
        /// </summary>
        public byte[] ImageByte
        {
            get
            {
                try
                {
                    // The bytes are loaded from ImageFileName on first read and cached; setting
                    // null forces a reload on the next read.
                    if (m_ImageByte == null)
                    {
                        // ImageFileName is passed as a path, so it must be full or relative to the
                        // current directory for this to load.
                        m_ImageByte = TickMarkStatic.GetByteFromImage(this.ImageFileName);
                    }
                    return m_ImageByte;
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                    // A missing or unreadable file yields null and is not cached, so each later
                    // read retries the load.
                    return null;
                }

            }
            set
            {
                m_ImageByte = value;
            }
        }
        #endregion
    }
}
