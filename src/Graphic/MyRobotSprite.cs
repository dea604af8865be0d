/*
 * Three sprite classes for a robot's hull, legs and tower. Each constructor only picks a texture
 * from GraphicResources and sets relativeCenterPosition. Each Draw makes the same DrawRotAxis call
 * with the sprite's current angle at scale 1, so the classes differ only in those two values.
 */
using HumanLikeBattleRobots.Logic;
using HumanLikeBattleRobots.Data;

namespace HumanLikeBattleRobots.Graphic
{
    class MyRobotHullSprite : Sprite
    {
        public MyRobotHullSprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(68, 42);
            drawTexture = GraphicResources.MyRobotHullTexture;
        }

        public override void Draw()
        {
            drawTexture.DrawRotAxis(DrawPosition - AxisPosition, angle, 1, DrawPosition, uint.MaxValue);
        }
    }

    class MyLegSprite : Sprite
    {
        public MyLegSprite(int stage, bool isLeft)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(12, 42);
            // The isLeft flag chooses between the left and right leg textures; both share the same
            // center offset of (12, 42).
            if (isLeft)
                drawTexture = GraphicResources.MyLeftLegTexture;
            else
                drawTexture = GraphicResources.MyRightLegTexture;
        }

        public override void Draw()
        {
            drawTexture.DrawRotAxis(DrawPosition - AxisPosition, angle, 1, DrawPosition, uint.MaxValue);
        }
    }

    class MyTowerSprite : Sprite
    {
        public MyTowerSprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(45, 31);
            drawTexture = GraphicResources.MyTowerTexture;
        }

        public override void Draw()
        {
            drawTexture.DrawRotAxis(DrawPosition - AxisPosition, angle, 1, DrawPosition, uint.MaxValue);
        }
    }
}
