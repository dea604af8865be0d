namespace HumanLikeBattleRobots.Logic
{
    /// <summary>
    /// Short effect in GameManager.FX, removed once IsOver.
    /// </summary>
    interface IFX
    {
        bool IsOver { get; }
        void Proceed(double delta);
        void Draw();
    }
}
