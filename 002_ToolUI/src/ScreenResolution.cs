namespace Tool.UI
{
    // HD comes first: the other variants of a UI prefab are copied from it.
    public enum ScreenResolution
    {
        HD, FHD, QHD, UHD
    }
}
