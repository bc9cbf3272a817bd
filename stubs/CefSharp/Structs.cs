// Stand-in for CefSharp (no registry serves it here): the small structs that the project's handlers read.
using System;
using CefSharp.Enums;

namespace CefSharp.Structs
{
    public struct Rect
    {
        public int X { get; private set; }
        public int Y { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public Rect(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
        public override string ToString() => $"{X},{Y},{Width},{Height}";
    }

    public struct Size
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        public Size(int width, int height) { Width = width; Height = height; }
        public override string ToString() => $"{Width}x{Height}";
    }

    public struct Point
    {
        public int X { get; private set; }
        public int Y { get; private set; }
        public Point(int x, int y) { X = x; Y = y; }
        public override string ToString() => $"{X},{Y}";
    }

    public struct CursorInfo
    {
        public IntPtr Buffer { get; private set; }
        public Point Hotspot { get; private set; }
        public float ImageScaleFactor { get; private set; }
        public Size Size { get; private set; }
        public CursorInfo(IntPtr buffer, Point hotspot, float imageScaleFactor, Size size) { Buffer = buffer; Hotspot = hotspot; ImageScaleFactor = imageScaleFactor; Size = size; }
    }

    public struct AudioParameters
    {
        public ChannelLayout ChannelLayout { get; set; }
        public int SampleRate { get; set; }
        public int FramesPerBuffer { get; set; }
        public AudioParameters(ChannelLayout channelLayout, int sampleRate, int framesPerBuffer) { ChannelLayout = channelLayout; SampleRate = sampleRate; FramesPerBuffer = framesPerBuffer; }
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
        public DraggableRegion(int width, int height, int x, int y, bool draggable) { Width = width; Height = height; X = x; Y = y; Draggable = draggable; }
    }
}
