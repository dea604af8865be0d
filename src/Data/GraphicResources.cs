/*
 * Holds every texture and the single font the game draws with as static fields, and fills them all
 * in one Initialize pass. Each resource is created on the supplied QuadDevice and then loaded from
 * a relative path under data, so the files are looked up from the process's current directory.
 * Sprite constructors copy these references into their own drawTexture field, so Initialize has to
 * run before any sprite is built. A sprite made earlier would keep a null texture even after
 * loading.
 */
using QuadEngine;
using System.Runtime.CompilerServices;

namespace HumanLikeBattleRobots.Data
{
    static class GraphicResources
    {
        /// <summary>
        /// Every field stays null until Initialize assigns it through CreateTexture or CreateFont.
        /// </summary>
        public static IQuadTexture AxisTexture;
        public static IQuadTexture CannonBallTexture;
        public static IQuadTexture CollisionTexture;
        public static IQuadTexture RobotShadowTexture;
        public static IQuadTexture RobotShadowSmallTexture;
        public static IQuadTexture CannonballShadowTexture;
        public static IQuadFont TestFont;
        public static IQuadTexture GroundTexture;
        public static IQuadTexture BushTexture;
        public static IQuadTexture BoxTexture;
        public static IQuadTexture CraterTexture;
        public static IQuadTexture BonusTexture;
        public static IQuadTexture MachineGunLeftTexture;
        public static IQuadTexture MachineGunRightTexture;
        public static IQuadTexture SmallCannonTexture;
        public static IQuadTexture ShotgunTexture;
        public static IQuadTexture BulletTexture;
        public static IQuadTexture ExplosionTexture;
        public static IQuadTexture SmokeTexture;
        public static IQuadTexture MyTowerTexture;
        public static IQuadTexture MyRobotHullTexture;
        public static IQuadTexture MyLeftLegTexture;
        public static IQuadTexture MyRightLegTexture;
        public static IQuadTexture InfoPictureTexture;
        public static IQuadTexture StarTexture;
        public static IQuadTexture SoldierTower1Texture;
        public static IQuadTexture SoldierTower2Texture;
        public static IQuadTexture SoldierHull1Texture;
        public static IQuadTexture SoldierHull2Texture;
        public static IQuadTexture SoldierLegTexture;
        public static IQuadTexture MineHullTexture;
        public static IQuadTexture MineLegTexture;

        /// <summary>
        /// Calls come in pairs: CreateTexture fills the field through its out parameter, and
        /// LoadFromFile then loads the image into that object, so swapping the order would call
        /// LoadFromFile on null. Every texture passes 0 as the first argument and -1 as the last.
        /// </summary>
        public static void Initialize(IQuadDevice QuadDevice, IQuadRender QuadRender)
        {
            QuadDevice.CreateTexture(out AxisTexture);
            AxisTexture.LoadFromFile(0, "data\\textures\\axis.png", 0, 0, -1);

            QuadDevice.CreateTexture(out CannonBallTexture);
            CannonBallTexture.LoadFromFile(0, "data\\textures\\cannonball2.png", 0, 0, -1);

            QuadDevice.CreateTexture(out CollisionTexture);
            CollisionTexture.LoadFromFile(0, "data\\textures\\collision.png", 0, 0, -1);

            QuadDevice.CreateTexture(out RobotShadowTexture);
            RobotShadowTexture.LoadFromFile(0, "data\\textures\\robotshadow2.png", 0, 0, -1);

            QuadDevice.CreateTexture(out RobotShadowSmallTexture);
            RobotShadowSmallTexture.LoadFromFile(0, "data\\textures\\robotshadowsmall.png", 0, 0, -1);

            QuadDevice.CreateTexture(out CannonballShadowTexture);
            CannonballShadowTexture.LoadFromFile(0, "data\\textures\\cannonballshadow.png", 0, 0, -1);

            // The machine guns use two separate textures instead of one frame sheet, and
            // MachinegunSprite chooses between them together with a different pivot for each side.
            QuadDevice.CreateTexture(out MachineGunLeftTexture);
            MachineGunLeftTexture.LoadFromFile(0, "data\\textures\\machinegunleft.png", 0, 0, -1);

            QuadDevice.CreateTexture(out MachineGunRightTexture);
            MachineGunRightTexture.LoadFromFile(0, "data\\textures\\machinegunright.png", 0, 0, -1);

            QuadDevice.CreateTexture(out SmallCannonTexture);
            // Textures given nonzero fourth and fifth arguments, as here and for shotgun,
            // explosion, bonuses and the soldier leg, are the ones the sprites draw with
            // DrawRotAxisFrame and a frame index; the sprites using the other textures draw them
            // whole with DrawRotAxis.
            SmallCannonTexture.LoadFromFile(0, "data\\textures\\smallcannon.png", 49, 30, -1);

            QuadDevice.CreateTexture(out ShotgunTexture);
            // SmallCannonSprite and ShotgunSprite pick frame 0 of their sheet for the left weapon
            // and frame 1 for the right one.
            ShotgunTexture.LoadFromFile(0, "data\\textures\\shotgun.png", 89, 30, -1);

            QuadDevice.CreateTexture(out BulletTexture);
            BulletTexture.LoadFromFile(0, "data\\textures\\bullet.png", 0, 0, -1);

            QuadDevice.CreateTexture(out ExplosionTexture);
            // ExplosionSprite draws whichever frame of this sheet was last set through its Frame
            // property.
            ExplosionTexture.LoadFromFile(0, "data\\textures\\explosion.png", 162, 150, -1);

            QuadDevice.CreateTexture(out SmokeTexture);
            SmokeTexture.LoadFromFile(0, "data\\textures\\smoke.png", 0, 0, -1);

            QuadDevice.CreateTexture(out GroundTexture);
            // GroundSprite draws this texture tinted with QuadColor.Gray, instead of passing
            // uint.MaxValue like most sprites.
            GroundTexture.LoadFromFile(0, "data\\textures\\ground3.png", 0, 0, -1);

            QuadDevice.CreateTexture(out BushTexture);
            BushTexture.LoadFromFile(0, "data\\textures\\bush2.png", 0, 0, -1);

            QuadDevice.CreateTexture(out BoxTexture);
            BoxTexture.LoadFromFile(0, "data\\textures\\box.png", 0, 0, -1);

            QuadDevice.CreateTexture(out BonusTexture);
            // BonusSprite uses its bonusNumber directly as the frame index into this sheet.
            BonusTexture.LoadFromFile(0, "data\\textures\\bonuses.png", 45, 45, -1);

            QuadDevice.CreateTexture(out CraterTexture);
            CraterTexture.LoadFromFile(0, "data\\textures\\crater.png", 0, 0, -1);

            QuadDevice.CreateTexture(out MyTowerTexture);
            MyTowerTexture.LoadFromFile(0, "data\\textures\\mytower.png", 0, 0, -1);

            QuadDevice.CreateTexture(out MyRobotHullTexture);
            MyRobotHullTexture.LoadFromFile(0, "data\\textures\\myrobothull.png", 0, 0, -1);

            QuadDevice.CreateTexture(out MyLeftLegTexture);
            MyLeftLegTexture.LoadFromFile(0, "data\\textures\\myrobotleftleg.png", 0, 0, -1);

            QuadDevice.CreateTexture(out MyRightLegTexture);
            MyRightLegTexture.LoadFromFile(0, "data\\textures\\myrobotrightleg.png", 0, 0, -1);

            QuadDevice.CreateTexture(out InfoPictureTexture);
            InfoPictureTexture.LoadFromFile(0, "data\\textures\\info.png", 0, 0, -1);

            QuadDevice.CreateTexture(out StarTexture);
            StarTexture.LoadFromFile(0, "data\\textures\\star.png", 0, 0, -1);

            QuadDevice.CreateTexture(out SoldierTower1Texture);
            SoldierTower1Texture.LoadFromFile(0, "data\\textures\\enemytower1.png", 0, 0, -1);

            QuadDevice.CreateTexture(out SoldierTower2Texture);
            SoldierTower2Texture.LoadFromFile(0, "data\\textures\\enemytower2.png", 0, 0, -1);

            QuadDevice.CreateTexture(out SoldierHull1Texture);
            // SoldierBodySprite draws hull 1 and MeatGrinderBodySprite draws hull 2, and both use
            // the same pivot (45, 40).
            SoldierHull1Texture.LoadFromFile(0, "data\\textures\\enemysoldierhull1.png", 0, 0, -1);

            QuadDevice.CreateTexture(out SoldierHull2Texture);
            SoldierHull2Texture.LoadFromFile(0, "data\\textures\\enemysoldierhull2.png", 0, 0, -1);

            QuadDevice.CreateTexture(out SoldierLegTexture);
            // LegSprite reads frames 0 to 5 of this sheet, using even frames for left legs and odd
            // frames for right legs.
            SoldierLegTexture.LoadFromFile(0, "data\\textures\\enemysoldierleg.png", 36, 71, -1);

            QuadDevice.CreateTexture(out MineHullTexture);
            MineHullTexture.LoadFromFile(0, "data\\textures\\minehull.png", 0, 0, -1);

            QuadDevice.CreateTexture(out MineLegTexture);
            MineLegTexture.LoadFromFile(0, "data\\textures\\mineleg.png", 0, 0, -1);

            // InfoSprite writes the robot's health text with this font, which is loaded from a
            // .png and a .qef file together.
            QuadDevice.CreateFont(out TestFont);
            TestFont.LoadFromFile(@"data\fonts\test_font.png", @"data\fonts\test_font.qef");
        }
    }
}
