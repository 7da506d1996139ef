namespace SOLRETOR.Restaurant.WPF.FrontDesk.Model
{
    /// <summary>
    /// Values of a bill line's TransItemType (OrderedTransItemModel.TransItemTypeId): 0 点单 (ordered),
    /// 1 赠单 (gift), 2 退单 (voided). Constants, since they are compared with int.
    /// </summary>
    public static class TransItemTypeEnum
    {
        public const int Food = 0;

        public const int Package = 2;
    }
}
