namespace SOLRETOR.Restaurant.WPF.FrontDesk.Model
{
    /// <summary>
    /// Values of a bill line's PrepareType: 0 即起 (made at once), 1 叫起 (held until raised).
    /// </summary>
    public static class ItemPrepareTypeEnum
    {
        public const int Prepare = 0;

        public const int MakeBeforeEat = 1;
    }
}
