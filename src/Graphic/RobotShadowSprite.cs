/*
 * Two sprite classes: a robot shadow, and a soldier tower with two texture variants. As with the
 * other sprites, each constructor sets a center offset and a texture, and Draw rotates the texture
 * by the sprite's angle at scale 1.
 */
using HumanLikeBattleRobots.Logic;
using HumanLikeBattleRobots.Data;

namespace HumanLikeBattleRobots.Graphic
{
    class RobotShadowSprite : Sprite
    {
        public RobotShadowSprite(int stage)
            : base(stage)
        {
            relativeCenterPosition = new Vec2f(50, 30);
            drawTexture = GraphicResources.RobotShadowTexture;
        }

        public override void Draw()
        {
            QuadEngine.QuadColor color = QuadEngine.QuadColor.White;
            // Only the shadow is drawn at half alpha, so the ground under it stays visible.
            color.A = 0.5;
            drawTexture.DrawRotAxis(DrawPosition - AxisPosition, angle, 1, DrawPosition, color);
        }
    }

    /// <summary>
    /// Башня воина
    /// </summary>
    class SoldierTowerSprite : Sprite
    {
        public SoldierTowerSprite(int stage, int number)
            : base(stage)
        {
            // Number 0 picks the first tower texture; any other value, negative included, picks
            // the second texture with its own offset.
            if (number == 0)
            {
                relativeCenterPosition = new Vec2f(38, 25);
                drawTexture = GraphicResources.SoldierTower1Texture;
            }
            else
            {
                relativeCenterPosition = new Vec2f(25, 33);
                drawTexture = GraphicResources.SoldierTower2Texture;
            }
        }

        public override void Draw()
        {
            drawTexture.DrawRotAxis(DrawPosition - AxisPosition, angle, 1, DrawPosition, uint.MaxValue);
        }
    }
}
