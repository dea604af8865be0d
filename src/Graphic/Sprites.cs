/*
 * Defines the game's drawable objects, each a Sprite subclass that picks a texture from
 * GraphicResources and a pivot offset in its constructor and draws itself in Draw. Callers set
 * Position in world coordinates, and DrawPosition subtracts GameManager.camera to get the screen
 * point. Draw places the texture's top-left corner at that point minus the pivot and rotates it by
 * Angle about the screen point. Most subclasses differ only in texture and pivot, while some add a
 * frame index, tint, transparency or scale that their Draw reads.
 */
using System;
using HumanLikeBattleRobots.Logic;
using QuadEngine;
using HumanLikeBattleRobots.Data;

namespace HumanLikeBattleRobots.Graphic
{
    /// <summary>
    /// Base for every sprite. Subclasses must assign drawTexture and relativeCenterPosition in
    /// their constructors, because Draw reads both and the base constructor sets neither.
    /// </summary>
    abstract class Sprite
    {
        /// <summary>
        /// Fixed at construction; only a getter is exposed, through Stage.
        /// </summary>
        int stage = 0;
        Vec2f position;
        protected float angle = 0;

        protected Vec2f relativeCenterPosition;

        public Sprite(int stage)
        {
            this.stage = stage;
        }

        protected IQuadTexture drawTexture;

        public abstract void Draw();

        public int Stage
        {
            get
            {
                return stage;
            }
        }

        /// <summary>
        /// Write-only: the world position is read back only through DrawPosition.
        /// </summary>
        public Vec2f Position
        {
            set
            {
                position = value;
            }
        }

        public float Angle
        {
            set
            {
                angle = value;
            }
        }

        /// <summary>
        /// Screen coordinate of the world position; for example, position (100, 200) with camera
        /// (40, 50) gives (60, 150).
        /// </summary>
        protected Vec2f DrawPosition
        {
            get
            {
                return position - Logic.GameManager.camera;
            }
        }

        /// <summary>
        /// The pivot inside the texture, measured from its top-left corner; Draw subtracts it from
        /// DrawPosition so that this pixel lands on the sprite's position.
        /// </summary>
        protected Vec2f AxisPosition
        {
            get
            {
                return relativeCenterPosition;
            }
        }
    }

    class BushSprite : Sprite
    {
        public BushSprite(int stage)
            : base(stage)
        {
            // A (0, 0) pivot makes the texture's top-left corner coincide with the position, so
            // the bush rotates around its corner rather than its middle.
            relativeCenterPosition = new Vec2f(0, 0);

            drawTexture = GraphicResources.BushTexture;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            // DrawRotAxis receives the top-left corner, the angle, scale 1.0, the rotation center
            // and uint.MaxValue as the color; the whole-texture subclasses below follow the same
            // pattern.
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, uint.MaxValue);
        }
    }

    class BoxSprite : Sprite
    {
        public BoxSprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(32, 32);

            drawTexture = GraphicResources.BoxTexture;
        }

        public override void Draw()
        {
            // With the box at screen point (60, 150) and pivot (32, 32), the texture is drawn from
            // (28, 118) and turns about (60, 150).
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, uint.MaxValue);
        }
    }

    class BonusSprite : Sprite
    {
        int frame;
        public BonusSprite(int stage, int bonusNumber)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(22, 22);

            drawTexture = GraphicResources.BonusTexture;

            // bonusNumber becomes the frame index into the bonus sheet, and Draw narrows it to
            // ushort for DrawRotAxisFrame.
            frame = bonusNumber;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxisFrame(ref topLeft, angle, 1.0, ref center, (ushort)frame, uint.MaxValue);
        }
    }

    class ShotgunSprite : Sprite
    {
        UInt16 frame;

        public ShotgunSprite(int stage, bool isLeft)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(50, 12);

            drawTexture = GraphicResources.ShotgunTexture;

            if (isLeft)
                frame = 0;
            else
                frame = 1;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxisFrame(ref topLeft, angle, 1.0, ref center, frame, uint.MaxValue);
        }
    }

    class StarSprite : Sprite
    {
        public StarSprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(13, 12);

            drawTexture = GraphicResources.StarTexture;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, uint.MaxValue);
        }
    }

    class InfoSprite : Sprite
    {
        /// <summary>
        /// Starts at 10, the value at which the tint is fully green.
        /// </summary>
        float health = 10;

        public InfoSprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(66, 110);
            drawTexture = GraphicResources.InfoPictureTexture;
        }

        /// <summary>
        /// Write-only; Draw uses it only for the tint.
        /// </summary>
        public float Health
        {
            set 
            {
                health = value;
            }
        }

        public override void Draw()
        {
            // The tint goes from green at health 10 to red at 0; health 7 gives (10 - 7) / 10 =
            // 0.3 of the way toward red.
            QuadColor color = QuadColor.Green.Lerp(QuadColor.Red, (10 - health) / 10);

            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, (uint)color);

            // The text is placed 60 right of and 220 below the picture's top-left corner, and it
            // shows GameManager.myRobot.Health, not the health field used for the tint.
            topLeft = DrawPosition - AxisPosition + new Vec2f(60, 220);
            GraphicResources.TestFont.TextOut(ref topLeft, 1, Logic.GameManager.myRobot.Health.ToString() + "/10",
                                              (uint)color, TqfAlign.qfaCenter);
        }
    }

    class CraterSprite : Sprite
    {
        public CraterSprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(55, 45);

            drawTexture = Data.GraphicResources.CraterTexture;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, uint.MaxValue);
        }
    }

    class RobotShadowSmallSprite : Sprite
    {
        public RobotShadowSmallSprite(int stage)
            
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(22, 10);
            
            drawTexture = Data.GraphicResources.RobotShadowSmallTexture;
           
        }

        public override void Draw()
        {
            // The shadow keeps the white color with alpha set to 0.5, so the texture is drawn half
            // transparent.
            QuadColor colorWithTransparent = QuadColor.White;
            colorWithTransparent.A = 0.5;

            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, (uint)colorWithTransparent);
        }
    }

    class MeatGrinderBodySprite : Sprite
    {
        public MeatGrinderBodySprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(45, 40);

            drawTexture = GraphicResources.SoldierHull2Texture;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, uint.MaxValue);
        }
    }

    class SmokeSprite : Sprite
    {
        /// <summary>
        /// Alpha used in Draw, 1.0 by default, and changed through Transparency.
        /// </summary>
        float transparency = 1.0f;
        float scale = 1.0f;

        public float Transparency
        {
            set
            {
                transparency = value;

                // Negative values are clamped to 0 so the alpha never goes below zero; values
                // above 1 are stored as given.
                if (transparency < 0)
                    transparency = 0;
            }
        }

        public float Scale
        {
            set
            {
                scale = value;
            }
        }

        public SmokeSprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(10, 10);
            
            drawTexture = GraphicResources.SmokeTexture;
        }

        public override void Draw()
        {
            QuadColor colorWithTransparent = QuadColor.White;
            colorWithTransparent.A = transparency;

            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            // Unlike most sprites, this passes its own scale to DrawRotAxis instead of 1.0.
            drawTexture.DrawRotAxis(ref topLeft, angle, scale, ref center, (uint)colorWithTransparent);
        }
    }

    class MineBodySprite : Sprite
    {
        public MineBodySprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(22, 25);

            drawTexture = GraphicResources.MineHullTexture;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, uint.MaxValue);
        }
    }

    class MineLegSprite : Sprite
    {
        public MineLegSprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(10, 5);

            drawTexture = GraphicResources.MineLegTexture;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, uint.MaxValue);
        }
    }

    class SoldierBodySprite : Sprite
    {
        public SoldierBodySprite(int stage)
            : base(stage)
        {
            // Same pivot as MeatGrinderBodySprite; only the hull texture differs.
            relativeCenterPosition = new Vec2f(45, 40);

            drawTexture = GraphicResources.SoldierHull1Texture;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, uint.MaxValue);
        }
    }

    class BulletSprite : Sprite
    {
        float scale = 1.0f;

        public float Height
        {
            set
            {
                scale = value;
            }
        }

        public BulletSprite(int stage)
            : base(stage)
        {
            // A (0, 0) pivot places the bullet's top-left corner on its position and rotates it
            // about that corner.
            relativeCenterPosition = new Vec2f(0, 0);

            drawTexture = GraphicResources.BulletTexture;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, uint.MaxValue);
        }
    }

    class CannonballShadowSprite : Sprite
    {
        public CannonballShadowSprite(int stage)
            : base(stage)
        {
            // The negative Y makes topLeft = DrawPosition - (3, -3), so the shadow is drawn 3
            // pixels left of and 3 pixels below the position.
            relativeCenterPosition = new Vec2f(3, -3);
            
            drawTexture = Data.GraphicResources.CannonballShadowTexture;
        }

        public override void Draw()
        {
            QuadColor colorWithTransparent = QuadColor.White;
            colorWithTransparent.A = 0.5;

            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, (uint)colorWithTransparent);
        }
    }

    class CannonballSprite : Sprite
    {
        float scale = 1;

        /// <summary>
        /// Height affects only appearance here, through the tint and the draw scale computed in
        /// Draw.
        /// </summary>
        public float Height
        {
            set
            {
                scale = value;
            }
        }

        public CannonballSprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(5, 5);

            drawTexture = Data.GraphicResources.CannonBallTexture;
        }

        public override void Draw()
        {
            QuadColor color = QuadColor.White;
            // scale comes from Height: at the default 1 the color stays white, and at 0 it moves
            // 0.1 of the way toward gray.
            color = color.Lerp(QuadColor.Gray, (1 - scale) * 0.1);

            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            // The draw scale grows with height: 0 gives 3/3 = 1.0, 1 gives 4/3 and 1.5 gives 1.5.
            drawTexture.DrawRotAxis(ref topLeft, angle, (3 + scale) / 3, ref center, (uint)color);
        }
    }

    class SmallCannonSprite : Sprite
    {
        UInt16 frame;

        public SmallCannonSprite(int stage, bool isLeft)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(20, 12);

            drawTexture = GraphicResources.SmallCannonTexture;

            if(isLeft)
                frame = 0;
            else
                frame = 1;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxisFrame(ref topLeft, angle, 1.0, ref center, frame, uint.MaxValue);
        }
    }

    class ExplosionSprite : Sprite
    {
        int frame = 0;

        /// <summary>
        /// Draw uses whatever value was set last, and nothing in this class advances it.
        /// </summary>
        public int Frame
        {
            set 
            {
                frame = value;
            }
        }

        public ExplosionSprite(int stage)
            : base(stage)
        {
            // The pivot (81, 75) is half of the 162 and 150 passed when the explosion texture is
            // loaded.
            relativeCenterPosition = new Vec2f(81, 75);

            drawTexture = GraphicResources.ExplosionTexture;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxisFrame(ref topLeft, angle, 1.0, ref center, (UInt16)frame, uint.MaxValue);
        }
    }

    class GroundSprite : Sprite
    {
        public GroundSprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(0, 0);

            drawTexture = Data.GraphicResources.GroundTexture;
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            // Ground is tinted QuadColor.Gray, and its (0, 0) pivot puts the texture's corner on
            // the position.
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, (uint)QuadColor.Gray);
        }
    }

    class LegSprite : Sprite
    {
        UInt16 frame;

        public LegSprite(int stage, bool isLeft)
            : base(stage)
        {
            // Random.Next(0, 3) returns 0, 1 or 2, chosen once per leg at construction so the
            // picture stays the same on every Draw.
            int drawFrame = Logic.GameManager.MainRandom.Next(0, 3);

            relativeCenterPosition = new Vec2f(14, 35);

            drawTexture = GraphicResources.SoldierLegTexture;

            // Left legs take the even frames 0, 2 and 4 and right legs the odd frames 1, 3 and 5,
            // so a roll of 2 gives frame 4 on the left and frame 5 on the right.
            if (isLeft)
                frame = (UInt16)(drawFrame * 2);
            else
                frame = (UInt16)(drawFrame * 2 + 1);
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxisFrame(ref topLeft, angle, 1.0, ref center, frame, uint.MaxValue);
        }
    }

    class MachinegunSprite : Sprite
    {
        public MachinegunSprite(int stage, bool isLeft)
            : base(stage)
        {
            // Each side has its own texture and pivot: (27, 35) on the left and (27, 0) on the
            // right.
            if (isLeft)
            {
                drawTexture = GraphicResources.MachineGunLeftTexture;
                relativeCenterPosition = new Vec2f(27, 35);
            }
            else
            {
                drawTexture = GraphicResources.MachineGunRightTexture;
                relativeCenterPosition = new Vec2f(27, 0);
            }
        }

        public override void Draw()
        {
            Vec2f topLeft = DrawPosition - AxisPosition;
            Vec2f center = DrawPosition;
            drawTexture.DrawRotAxis(ref topLeft, angle, 1.0, ref center, uint.MaxValue);
        }
    }
}
