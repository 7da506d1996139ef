namespace SOLRETOR.Restaurant.WPF.FrontDesk.Model
{
    /// <summary>
    /// 结算方式
    /// </summary>
    public enum PaymentTypeEnum
    {
        //现金
        Cash,

        //消费券
        Coupons,
    }
}
