namespace SOLRETOR.Restaurant.WPF.FrontDesk.Model
{
    /// <summary>
    /// Members are numbered 0 to 3 in this order; reordering renumbers them.
    /// </summary>
    public enum RoomStatusEnum
    {
        /// <summary>
        ///空闲
        /// </summary>
        Free,

        /// <summary>
        /// 用餐中
        /// </summary>
        InUse,

        /// <summary>
        /// 待清理
        /// </summary>
        Clear,

        /// <summary>
        /// 预约
        /// </summary>
        Reservered
    }
}
