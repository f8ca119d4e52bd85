using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using CalroVex;
using CalroVex.CommonComponents.General;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Class to provide common instrument item functionality.
    /// 
    /// NOTE: This class was copied from Diamond InstrumentItemBase, custom implementations needs to be evaluated for use in Mercury.
    /// </summary>
    public abstract class InstrumentItemBase : IInstrumentItem, ICloneable, IDeepCopyableFrom
    {
       // This is here to provide the equivalent version when converting from Diamond parameter
       // to mercury.  If versionning evolves this may change.
        public virtual bool IsCommonIDD
        {
            // Derived classes return true to be read with CommonIDDVersion instead of
            // InstrumentProtocolVersion.
            get { return false; }
        }

        public int Version
        {
            get { return _version; }
            protected set { _version = value; }
        }

        public virtual bool IsVersioned
        {
            get
            {
                // When false, no version field is written or read, so the binary layout changes if
                // this is overridden.
                return false;
            }
        }

        [TestToolNoDisplay]
        public uint Id { get; set; }         // unique code to identify this command

        [TestToolNoDisplay]
        public string Name { get; set; }     // name of the command (e.g., instrument part names)

        [TestToolNoDisplay]
        public string UserName { get; set; }

        [TestToolNoDisplay]
        public InstrumentCommandType Type { get; set; }

        [TestToolNoDisplay]
        public virtual int Length
        {
            get
            {
               // Base items report zero length; derived items override this.
               return 0;
            }
        }

        // NOTE: This constructor call should NEVER be used.  The only place this gets called is in a deep copy, and then the object will be overwritten.
        public InstrumentItemBase()
            : this(0)
        {
        }

        /// <summary>
        /// Items that are versioned write 2 unless changed by a read or a derived class.
        /// </summary>
        private int _version = 2;

        public InstrumentItemBase(uint id)
        {
            Id = id;
            Type = InstrumentCommandType.None;
        }

        public InstrumentItemBase(uint id, InstrumentCommandType type, string name = null)
            : this(id)
        {
            Type = type;
            // With no name given the runtime class name is used, e.g.
            // "MercuryPingConnectionCommand".
            Name = name ?? GetType().Name;
        }

        public List<byte> ToBinary(InstrumentItemPersistenceContraints constraints)
        {
            throw new NotImplementedException("IInstrumentItem constraints persistence not yet implemented!");
        }

        public bool FromBinary(List<byte> message, InstrumentItemPersistenceContraints constraints, out Exception exception)
        {
            // Chooses which of the two constraint versions drives the byte layout.
            if (IsCommonIDD)
            {
                return FromBinary(message, constraints.CommonIDDVersion, out exception);
            }

            return FromBinary(message, constraints.InstrumentProtocolVersion, out exception);
        }

        public bool ToFile(string filename, InstrumentItemPersistenceContraints constraints, out Exception exception)
        {
            throw new NotImplementedException("IInstrumentItem constraints persistence not yet implemented!");
        }

        public void ToStream(Stream filestream, InstrumentItemPersistenceContraints constraints)
        {
            throw new NotImplementedException("IInstrumentItem constraints persistence not yet implemented!");
        }

        public bool FromFile(string filename, InstrumentItemPersistenceContraints constraints, out Exception exception)
        {
            throw new NotImplementedException("IInstrumentItem constraints persistence not yet implemented!");
        }

        public bool FromStream(Stream filestream, InstrumentItemPersistenceContraints constraints, out Exception exception)
        {
            throw new NotImplementedException("IInstrumentItem constraints persistence not yet implemented!");
        }

        public virtual List<byte> ToBinary(int instrumentVersion)
        {
             using (MemoryStream memoryStream = new MemoryStream())
             {
                 // The binary writer does not take ownership of the memory stream,
                 // therefore it must be contained in a using clause of its own.
                 using (BinaryWriter writer = new BinaryWriter(memoryStream, Encoding.UTF8))
                 {
                     // Derived classes write their fields here; the base only writes the version
                     // when IsVersioned.
                     WriteToBinary(writer, instrumentVersion);
                 }
 
                 // And this must be called after the binary writer's using clause
                 // is closed, because the binary writer will write any remaining
                 // bytes to the stream when it is closed.
                 return new List<byte>(memoryStream.ToArray());
             }
         }
 
        public virtual bool FromBinary(List<byte> message, int instrumentVersion, out Exception exception)
        {
            // Returns false with a null exception when message is null, and false with the caught
            // exception when parsing fails.
            exception = null;
            bool retStatus = false;

            if (message != null)
            {
                try
                {
                    // The binary reader does not take ownership of the memory stream,
                    // therefore it must be contained in a using clause of its own.
                    using (MemoryStream memoryStream = new MemoryStream(message.ToArray(), 0, message.Count))
                    {
                        using (BinaryReader reader = new BinaryReader(memoryStream, Encoding.UTF8))
                        {
                            ReadFromBinary(reader, instrumentVersion);
                            // Success means reading did not throw; trailing unread bytes are not
                            // checked.
                            retStatus = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }
            }

            return retStatus;
        }
       
        /// <summary>
        /// Overrides must call this first if they want the version prefix, since readers expect it
        /// before other fields.
        /// </summary>
        public virtual void WriteToBinary(BinaryWriter writer, int instrumentVersion)
        {
            // A derived class can override and call the base class if needed.
            if (IsVersioned)
            {
                writer.Write(Version);
            }
        }
 
        public virtual void ReadFromBinary(BinaryReader reader, int instrumentVersion)
        {
            // A derived class can override and may call the base class.
            if (IsVersioned)
            {
                // Reading replaces Version with the stored value, so the item takes the version of
                // the data.
                Version = reader.ReadInt32();
            }
         }

        public bool ToFile(string filename, int instrumentVersion, out Exception exception)
        {
            // Serialising happens outside the try, so an exception there reaches the caller
            // instead of the out parameter.
            List<byte> message = ToBinary(instrumentVersion);
            bool retStatus = true;
            exception = null;

            try
            {
                // FileMode.Create truncates any existing file.
                using (FileStream filestream = new FileStream(filename, FileMode.Create, FileAccess.Write))
                {
                    filestream.Write(message.ToArray(), 0, message.Count);
                }
            }
            catch (Exception e)
            {
                exception = e;
                retStatus = false;
            }

            return retStatus;
        }
        
        public void ToStream(Stream stream, int instrumentVersion)
        {
            List<byte> message = ToBinary(instrumentVersion);
            stream.Write(message.ToArray(), 0, message.Count);
            stream.Flush();
        }

        public bool FromFile(string filename, int instrumentVersion, out Exception exception)
        {
            bool retStatus = true;
            exception = null;
            byte[] buffer = null;

            try
            {
                buffer = File.ReadAllBytes(filename);
            }
            catch (Exception e)
            {
                exception = e;
                retStatus = false;
            }

             if (retStatus)
             {
               // Reached only when the file was read, so buffer is non-null here.
               retStatus = FromBinary(buffer.ToList<byte>(), instrumentVersion, out exception);
             }

            return retStatus;
        }

        public bool FromStream(Stream stream, int instrumentVersion, out Exception exception)
        {
             exception = null;
            // The reader is not disposed, leaving the caller's stream open; the method always
            // returns true and lets read errors escape.
            BinaryReader reader = new BinaryReader(stream);
            ReadFromBinary(reader, instrumentVersion);
            return true;
        }


        /// <summary>
        /// Helper function to write a string of specified length.  Pads with zeros when string is too short. 
        /// </summary>
        /// <param name="writer">The binary writer</param>
        /// <param name="toWrite">The string</param>
        /// <param name="length">The length of string</param>
        protected void WriteString(BinaryWriter writer, string toWrite, int length)
        {
            if (toWrite == null)
            {
                toWrite = string.Empty;
            }

            // Length is counted in UTF-8 bytes, not characters; a multi-byte character may be cut
            // at the limit.
            byte[] stringByteArray = Encoding.UTF8.GetBytes(toWrite);
            int numCharsToWrite = Math.Min(length, stringByteArray.Length);

            // write the bytes in the string
            writer.Write(stringByteArray, 0, numCharsToWrite);

            // write zeros for the rest of the length
            if (numCharsToWrite < length)
            {
                // For example "AB" with length 5 writes 41 42 00 00 00.
                stringByteArray = new byte[length - numCharsToWrite];
                writer.Write(stringByteArray, 0, length - numCharsToWrite);
            }
        }

        /// <summary>
        /// Helper function to read a string of specified length
        /// </summary>
        /// <param name="reader">The binary reader</param>
        /// <param name="length">The length</param>
        /// <returns>the string</returns>
        protected string ReadString(BinaryReader reader, int length)
        {
            // Trailing zero padding is stripped, so a string that really ends in '\0' loses it.
            return Encoding.UTF8.GetString(reader.ReadBytes(length)).TrimEnd('\0');
        }
        
        public virtual void CopyFrom(object o)
        {
            // Only base fields are copied; derived classes copy their own after calling this.
            InstrumentItemBase instrumentItemBase = o as InstrumentItemBase;

            Id = instrumentItemBase.Id;
            Name = instrumentItemBase.Name;
            UserName = instrumentItemBase.UserName;
            Type = instrumentItemBase.Type;
        }

        public abstract object Clone();

        public override string ToString()
        {
            return UserName;
        }

        /// <summary>
        /// indexer
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual float this[string index]
        {
            // The base item has no named parameters, so any index throws.
            get { throw new ArgumentException(string.Format("{0} unknown parm:{1}", this.Name, index)); }
            set { throw new ArgumentException(string.Format("{0} unknown parm:{1}", this.Name, index)); }
        }

        public virtual List<string> Parms
        {
            get { return new List<string>(); }
        }
    }
}
