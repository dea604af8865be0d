// Stand-in for QuadEngine, the Windows/Direct3D 9 renderer that the game draws with, which cannot
// run here. It draws nothing: textures and fonts only check that their files are there, and the
// texts drawn since the last BeginRender are kept in QuadFont.Texts, the HUD's only visible output.
using System;
using System.Collections.Generic;
using System.IO;
using HumanLikeBattleRobots.Logic;

namespace QuadEngine
{
    enum TQuadBlendMode { qbmSrcAlpha, qbmSrcAlphaAdd, qbmSrcAlphaMul }

    enum TqfAlign { qfaLeft, qfaCenter }

    /// <summary>
    /// Colour with A, R, G and B from 0 to 1; the draw calls take it as a 32-bit ARGB uint.
    /// </summary>
    struct QuadColor
    {
        public double A, R, G, B;

        public QuadColor(double r, double g, double b)
        {
            A = 1;
            R = r;
            G = g;
            B = b;
        }

        public static QuadColor White { get { return new QuadColor(1, 1, 1); } }
        public static QuadColor Black { get { return new QuadColor(0, 0, 0); } }
        public static QuadColor Gray { get { return new QuadColor(0.5, 0.5, 0.5); } }
        public static QuadColor Green { get { return new QuadColor(0, 1, 0); } }
        public static QuadColor Red { get { return new QuadColor(1, 0, 0); } }

        /// <summary>
        /// The colour k of the way to another, e.g. 0 gives this one and 1 the other.
        /// </summary>
        public QuadColor Lerp(QuadColor to, double k)
        {
            QuadColor color = new QuadColor(R + (to.R - R) * k, G + (to.G - G) * k, B + (to.B - B) * k);
            color.A = A + (to.A - A) * k;
            return color;
        }

        public static implicit operator uint(QuadColor color)
        {
            return ToByte(color.A) << 24 | ToByte(color.R) << 16 | ToByte(color.G) << 8 | ToByte(color.B);
        }

        private static uint ToByte(double value)
        {
            return (uint)Math.Round(Math.Max(0, Math.Min(1, value)) * 255);
        }
    }

    interface IQuadDevice
    {
        void CreateRender(out IQuadRender render);
        void CreateTexture(out IQuadTexture texture);
        void CreateFont(out IQuadFont font);
    }

    interface IQuadRender
    {
        void Initialize(IntPtr handle, int width, int height, bool fullscreen);
        void BeginRender();
        void Clear(uint color);
        void EndRender();
        void SetBlendMode(TQuadBlendMode mode);
        void Rectangle(Vec2f topLeft, Vec2f bottomRight, uint color);
    }

    interface IQuadTexture
    {
        void LoadFromFile(int register, string fileName, int patternWidth, int patternHeight, int colorKey);
        void DrawRotAxis(ref Vec2f position, double angle, double scale, ref Vec2f axis, uint color);
        void DrawRotAxis(Vec2f position, double angle, double scale, Vec2f axis, uint color);
        void DrawRotAxisFrame(ref Vec2f position, double angle, double scale, ref Vec2f axis, ushort frame, uint color);
    }

    interface IQuadFont
    {
        void LoadFromFile(string textureFile, string layoutFile);
        void TextOut(Vec2f position, double scale, string text, uint color);
        void TextOut(ref Vec2f position, double scale, string text, uint color, TqfAlign align);
    }

    class QuadDevice : IQuadDevice
    {
        public static void CreateQuadDevice(out IQuadDevice device)
        {
            device = new QuadDevice();
        }

        public void CreateRender(out IQuadRender render)
        {
            render = new QuadRender();
        }

        public void CreateTexture(out IQuadTexture texture)
        {
            texture = new QuadTexture();
        }

        public void CreateFont(out IQuadFont font)
        {
            font = new QuadFont();
        }

        /// <summary>
        /// The game names its files with backslashes, relative to the working directory.
        /// </summary>
        public static void CheckFile(string fileName)
        {
            if (!File.Exists(fileName.Replace('\\', Path.DirectorySeparatorChar)))
                throw new FileNotFoundException("Could not find " + fileName, fileName);
        }
    }

    class QuadRender : IQuadRender
    {
        public void Initialize(IntPtr handle, int width, int height, bool fullscreen) { }

        public void BeginRender()
        {
            QuadFont.Texts.Clear();
        }

        public void Clear(uint color) { }
        public void EndRender() { }
        public void SetBlendMode(TQuadBlendMode mode) { }
        public void Rectangle(Vec2f topLeft, Vec2f bottomRight, uint color) { }
    }

    class QuadTexture : IQuadTexture
    {
        public void LoadFromFile(int register, string fileName, int patternWidth, int patternHeight, int colorKey)
        {
            QuadDevice.CheckFile(fileName);
        }

        public void DrawRotAxis(ref Vec2f position, double angle, double scale, ref Vec2f axis, uint color) { }
        public void DrawRotAxis(Vec2f position, double angle, double scale, Vec2f axis, uint color) { }
        public void DrawRotAxisFrame(ref Vec2f position, double angle, double scale, ref Vec2f axis, ushort frame, uint color) { }
    }

    class QuadFont : IQuadFont
    {
        /// <summary>
        /// Each text drawn since the last BeginRender, with its ARGB colour.
        /// </summary>
        public static List<KeyValuePair<string, uint>> Texts = new List<KeyValuePair<string, uint>>();

        public void LoadFromFile(string textureFile, string layoutFile)
        {
            QuadDevice.CheckFile(textureFile);
            QuadDevice.CheckFile(layoutFile);
        }

        public void TextOut(Vec2f position, double scale, string text, uint color)
        {
            Texts.Add(new KeyValuePair<string, uint>(text, color));
        }

        public void TextOut(ref Vec2f position, double scale, string text, uint color, TqfAlign align)
        {
            Texts.Add(new KeyValuePair<string, uint>(text, color));
        }
    }
}
