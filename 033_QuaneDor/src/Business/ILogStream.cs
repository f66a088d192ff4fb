namespace QuaneDor.Business
{
    /// <summary>
    /// The log stream BinderDeletionLog writes through (FileLogStream). Each call returns a success flag instead of
    /// throwing; callers must check it.
    /// </summary>
    internal interface ILogStream
    {
        bool Open();
        bool Close();
        bool WriteLine(string line);
    }
}
