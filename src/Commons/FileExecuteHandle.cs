namespace Commons
{
    #region Delegate

    /// <summary>
    /// 文件处理委托
    /// </summary>
    /// <param name="filePath">文件路径</param>
    public delegate void FileExecuteHandle(string filePath);

    #endregion Delegate
}
