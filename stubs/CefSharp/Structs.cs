// Stand-in for CefSharp (no registry serves it here): the small structs that the project's handlers read.
using CefSharp.Enums;

namespace CefSharp.Structs
{
    /// <summary>
    /// No constructors here, so Rect, Size, Point and CursorInfo stay all zero; CefSharp's versions
    /// set their values through constructors.
    /// </summary>
    public struct Rect
    {
        public int X { get; private set; }
        public int Y { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public struct Size
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public struct Point
    {
        public int X { get; private set; }
        public int Y { get; private set; }
    }

    public struct CursorInfo
    {
        public Point Hotspot { get; private set; }
        public float ImageScaleFactor { get; private set; }
        public Size Size { get; private set; }
    }

    public struct AudioParameters
    {
        public ChannelLayout ChannelLayout { get; set; }
        public int SampleRate { get; set; }
        public int FramesPerBuffer { get; set; }
    }
}

namespace CefSharp
{
    public struct DraggableRegion
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
        public bool Draggable { get; private set; }
    }
}
