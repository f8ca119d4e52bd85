namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// An object that can overwrite its own state with a deep copy of another object's.
    /// </summary>
    public interface IDeepCopyableFrom
    {
        void CopyFrom(object o);
    }
}
