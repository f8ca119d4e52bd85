using System;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// No display attribute for TestTool use
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class TestToolNoDisplay : Attribute
    {
        /// <summary>
        /// Marker only; the attribute carries no data.
        /// </summary>
        public TestToolNoDisplay()
        {    
        }
    }
}
