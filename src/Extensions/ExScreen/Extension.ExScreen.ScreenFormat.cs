/*
 * Screen formats named by pixel size; _All has the value zero.
 */
namespace Extensions.ExScreen
{
    /// <summary>
    /// Формат экрана
    /// </summary>
    public enum ScreenFormat
    {
        _All = 0,
        _480_320,
        _800_480,
        _1024_600,
        _1280_800
    }
}
