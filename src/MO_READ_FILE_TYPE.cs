/// <summary>
/// Where a file is read from: the resource directory or a remote source.
/// </summary>
internal enum MO_READ_FILE_TYPE
{
    RESOURSE_DIR,
    REMOTE
};
