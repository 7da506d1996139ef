using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using Npgsql;
using SOLRETOR.Restaurant.Command.Transaction;
using SOLRETOR.Restaurant.DomainService;
using SOLRETOR.Restaurant.Utility;
using Xunit;

namespace SOLRETOR.Tests
{
    /// <summary>Empties the test database (solretor_test) and upgrades it, once for all the tests.</summary>
    public class DatabaseFixture
    {
        /// <summary>
        /// A static initializer runs once per process, so the schema is emptied and upgraded once.
        /// Every fixture then asserts the result.
        /// </summary>
        static readonly bool upgraded = EmptyAndUpgrade();

        static bool EmptyAndUpgrade()
        {
            // The cascade also drops schemaversions, so the upgrade runs every script from the
            // start.
            Sql("drop schema public cascade; create schema public");
            return Restaurant.Utility.DBUpgrade.DBUpgrade.DoUpgrade();
        }

        public DatabaseFixture()
        {
            Assert.True(upgraded);
        }

        /// <summary>
        /// Opens a new connection per call and returns the first column of the first row, or null.
        /// </summary>
        public static object Sql(string sql)
        {
            using (var c = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["SOLRETOR_RM_CONN"].ConnectionString))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(sql, c)) return cmd.ExecuteScalar();
            }
        }
    }

    public class DomainServiceTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// The tests share these rooms and run one at a time within the class. Each test leaves its
        /// rooms free (status 0) so that another can open them.
        /// </summary>
        static readonly Guid Room101 = new Guid("20000000-0000-0000-0000-000000000101"), Room102 = new Guid("20000000-0000-0000-0000-000000000102"),
            Room103 = new Guid("20000000-0000-0000-0000-000000000103"), Room201 = new Guid("20000000-0000-0000-0000-000000000201"),
            Room202 = new Guid("20000000-0000-0000-0000-000000000202");
        readonly SOLRETORRestaurantDomainServiceWeb ds = new SOLRETORRestaurantDomainServiceWeb();

        /// <summary>
        /// These are 8 hex digits. A fresh index code per call keeps repeated runs clear of the
        /// uniqueness checks on index codes.
        /// </summary>
        static string Code() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>A catalogue with a fixed-price item (12.50) and an item whose price may be overridden (8).</summary>
        (Guid fixedItem, Guid freeItem) Menu()
        {
            string code = Code();
            Assert.True(ds.ExecuteCreateItemCatelogCmd("热菜", code).IsSuccess);
            var catelog = ds.GetAllItemCatelog().Single(c => c.IndexCode == code);
            Assert.True(ds.ExecuteCreateItemCmd("宫保鸡丁", catelog.ItemCatelogId, true, 5, 12.5m, "份", "厨房", false, code + "a", "GBJD", "").IsSuccess);
            Assert.True(ds.ExecuteCreateItemCmd("时价鱼", catelog.ItemCatelogId, true, 3, 8, "条", "厨房", true, code + "b", "SJY", "").IsSuccess);
            var items = ds.GetItemByItemCatelogId(catelog.ItemCatelogId);
            return (items.Single(i => i.IndexCode == code + "a").ItemId, items.Single(i => i.IndexCode == code + "b").ItemId);
        }

        Guid Open(Guid room)
        {
            var result = ds.ExecuteOpenRoomCmd(room, "u1", "张三", 4, "138", "公司", Guid.Empty, 0, "", "M1");
            Assert.True(result.IsSuccess, result.Message);
            // The room status carries the ID of the transaction opened on it.
            return ds.GetRoomStatusByRoomId(room).TransactionId.Value;
        }

        [Fact]
        public void DoUpgradeOnACurrentDatabaseRunsNothing()
        {
            var applied = DatabaseFixture.Sql("select count(*) from schemaversions");
            Assert.True(Restaurant.Utility.DBUpgrade.DBUpgrade.DoUpgrade());
            Assert.Equal(applied, DatabaseFixture.Sql("select count(*) from schemaversions"));
            Assert.Equal(2, ds.GetAllFloor().Count);
            Assert.Single(ds.GetAllRoomFeePlan());
        }

        [Fact]
        public void OrderConfirmShowsOnReceiptAndRoomStatus()
        {
            var (fixedItem, freeItem) = Menu();
            var trans = Open(Room101);
            var rs = ds.GetRoomStatusByRoomId(Room101);
            Assert.Equal(1, rs.Status);
            // An occupied room cannot be opened again.
            Assert.False(ds.ExecuteOpenRoomCmd(Room101, "u1", "", 1, "", "", Guid.Empty, 0, "", "").IsSuccess);

            // The fixed price stands against the price sent; a gift costs nothing.
            Assert.True(ds.ExecuteOrderItemCmd(fixedItem, trans, Guid.NewGuid(), 0, 2, 99, "少辣", 0, "u1", "mobi", null).IsSuccess);
            Assert.True(ds.ExecuteOrderItemCmd(freeItem, trans, Guid.NewGuid(), 0, 1, 20, "", 1, "u1", "mobi", null).IsSuccess);
            // The fourth argument 1 marks a gift. The eighth argument is 1 on the free-priced
            // line.
            Assert.True(ds.ExecuteOrderItemCmd(fixedItem, trans, Guid.NewGuid(), 1, 1, 0, "", 0, "u1", "mobi", null).IsSuccess);
            Assert.Equal(3, ds.GetTransactionItemNotConfirmedByTransId(trans).Count);
            Assert.Empty(ds.GetReceipt(trans).TransactionItems);

            Assert.True(ds.ExecuteConfirmOrderCmd(trans).IsSuccess);
            var receipt = ds.GetReceipt(trans);
            // The totals work out as follows. The fixed line is 2 × 12.50 = 25, ignoring the 99
            // sent. The overridable line is 1 × 20 = 20, and 25 + 20 = 45. The gift of 1 × 12.50
            // counts only toward the gift total.
            Assert.Equal(3, receipt.TransactionItems.Count);
            Assert.Equal(25m, receipt.TransactionItems.Single(i => i.TransItemType == 0 && i.ItemId == fixedItem).Amount);
            Assert.Equal(45m, receipt.Transaction.TotalAmount);
            Assert.Equal(12.5m, receipt.Transaction.TotalGiftAmount);
            Assert.Equal(45m, ds.GetAllRoomStatus().Single(r => r.RoomId == Room101).ExtTransTotalAmount);

            // Confirming with nothing pending fails, and the result's message is taken from its
            // exception.
            var nothing = ds.ExecuteConfirmOrderCmd(trans);
            Assert.False(nothing.IsSuccess);
            Assert.Equal(nothing.Message, nothing.Exception.Message);
            Assert.True(ds.ExecuteCompleteTransactionCmd(trans, "u1").IsSuccess);
            Assert.Equal(0, ds.GetRoomStatusByRoomId(Room101).Status);
            // Completing records the full 45 as paid and frees the room.
            Assert.Equal(45m, ds.GetTransactionById(trans).TotalPaiedAmount);
        }

        [Fact]
        public void RemoveTakesOnlyUnconfirmedItems()
        {
            var (fixedItem, _) = Menu();
            var trans = Open(Room202);
            var line = Guid.NewGuid();
            ds.ExecuteOrderItemCmd(fixedItem, trans, line, 0, 1, 0, "", 0, "u1", "", null);
            // A line can be removed before confirmation, leaving nothing to confirm. Its ID can
            // then be reused for a new line.
            Assert.True(ds.ExecuteRemoveTransItemCmd(new RemoveItem { TransactionId = trans, TransactionItemId = line }).IsSuccess);
            Assert.False(ds.ExecuteConfirmOrderCmd(new ConfirmOrder { TransactionId = trans }).IsSuccess);
            ds.ExecuteOrderItemCmd(fixedItem, trans, line, 0, 1, 0, "", 0, "u1", "", null);
            ds.ExecuteConfirmOrderCmd(trans);
            // A confirmed line can no longer be removed. A voided transaction frees its room and
            // takes no new orders.
            Assert.False(ds.ExecuteRemoveTransItemCmd(new RemoveItem { TransactionId = trans, TransactionItemId = line }).IsSuccess);
            Assert.True(ds.ExecuteVoidTransactionCmd(new VoidTransaction { TransactionId = trans }).IsSuccess);
            Assert.Equal(0, ds.GetRoomStatusByRoomId(Room202).Status);
            Assert.False(ds.ExecuteOrderItemCmd(fixedItem, trans, Guid.NewGuid(), 0, 1, 0, "", 0, "u1", "", null).IsSuccess);
        }

        [Fact]
        public void VoidRaiseAndHastenChangeTheItem()
        {
            var (fixedItem, freeItem) = Menu();
            var trans = Open(Room102);
            Guid held = Guid.NewGuid(), atOnce = Guid.NewGuid();
            ds.ExecuteOrderItemCmd(fixedItem, trans, atOnce, 0, 3, 0, "", 0, "u1", "", null);
            ds.ExecuteOrderItemCmd(freeItem, trans, held, 0, 1, 8, "", 1, "u1", "", null);
            ds.ExecuteConfirmOrderCmd(trans);

            // Voiding 4 of 3 fails. Voiding 1 leaves 2 on the line and adds a type-2 line of 1
            // with the reason, giving a total of 2 × 12.50 + 8 = 33.
            Assert.False(ds.ExecuteVoidTransactionItemCmd(trans, fixedItem, 4, "多点", "u1").IsSuccess);
            Assert.True(ds.ExecuteVoidTransactionItemCmd(trans, fixedItem, 1, "多点", "u1").IsSuccess);
            var items = ds.GetTransactionItemConfirmedByTransId(trans);
            Assert.Equal(2m, items.Single(i => i.TransactionItemId == atOnce).Quantity);
            var voided = items.Single(i => i.TransItemType == 2);
            Assert.Equal(1m, voided.Quantity);
            Assert.Equal("多点", voided.VoidReason);
            Assert.Equal(33m, ds.GetTransactionById(trans).TotalAmount);

            // Raising applies only to a held line and sets its PrepareType to 0.
            Assert.False(ds.ExecuteRaiseTransactionItemCmd(trans, atOnce, "u1").IsSuccess);
            Assert.True(ds.ExecuteRaiseTransactionItemCmd(trans, held, "u1").IsSuccess);
            Assert.Equal(0, ds.GetTransactionItemConfirmedByTransId(trans).Single(i => i.TransactionItemId == held).PrepareType);
            // Both overloads count toward HastenCount, giving 2 here. An unknown line fails.
            Assert.True(ds.ExecuteHastenOrderCmd(trans, atOnce, "u1").IsSuccess);
            Assert.True(ds.ExecuteHastenOrderCmd(new HastenOrder { TransactionId = trans, TransactionItemId = atOnce }).IsSuccess);
            Assert.Equal(2, ds.GetTransactionItemConfirmedByTransId(trans).Single(i => i.TransactionItemId == atOnce).HastenCount);
            Assert.False(ds.ExecuteHastenOrderCmd(trans, Guid.NewGuid(), "u1").IsSuccess);
            ds.ExecuteCompleteTransactionCmd(trans, "u1");
        }

        [Fact]
        public void ChangeMergeCheckOutAndCompleteMoveOrFreeRooms()
        {
            var (fixedItem, _) = Menu();
            var from = Open(Room103);
            var to = Open(Room201);
            // A room that is already in use cannot be the target of a change.
            Assert.False(ds.ExecuteChangeRoomCmd(new ChangeRoom { TransactionId = from, ChangeFromRoomId = Room103, ChangeToRoomId = Room201 }).IsSuccess);
            Assert.True(ds.ExecuteChangeRoomCmd(new ChangeRoom { TransactionId = from, ChangeFromRoomId = Room103, ChangeToRoomId = Room202 }).IsSuccess);
            Assert.Equal(0, ds.GetRoomStatusByRoomId(Room103).Status);
            Assert.Equal(from, ds.GetRoomStatusByRoomId(Room202).TransactionId);

            ds.ExecuteOrderItemCmd(fixedItem, from, Guid.NewGuid(), 0, 2, 0, "", 0, "u1", "", null);
            ds.ExecuteConfirmOrderCmd(from);
            Assert.True(ds.ExecuteMergeTransactionCmd(new MergeTransaction { FromTransactionId = from, ToTransactionId = to, UserCode = "u1" }).IsSuccess);
            // The merged-from transaction takes state 5, and its room now points at the target.
            // The total is 2 × 12.50 = 25, and the rooms are listed as 201, then 202.
            Assert.Equal(5, ds.GetTransactionById(from).State);
            Assert.Equal(to, ds.GetRoomStatusByRoomId(Room202).TransactionId);
            Assert.Equal(25m, ds.GetTransactionById(to).TotalAmount);
            Assert.Equal(new[] { "201", "202" }, ds.GetTransactionRoomByTransId(to).Select(r => r.RoomTitle));
            var merge = ds.GetMergeTransactionReport(DateTime.Today, DateTime.Today.AddDays(1)).Single(m => m.MergedToTransSerialNumber == ds.GetTransactionById(to).SerialNumber);
            Assert.Equal("202", merge.MergedFromRoomTitle);

            Assert.True(ds.ExecuteCheckOutTransactionCmd(new CheckOutTransaction { TransactionId = to }).IsSuccess);
            Assert.Equal(0, ds.GetTransactionById(to).State);
            // Paid: the rooms are to be cleared; cancelled: in use again; completed: free.
            Assert.True(ds.ExecutePaymentCmd(new Payment { TransactionId = to, CashAmount = 20, CouponsAmount = 5 }).IsSuccess);
            Assert.Equal(2, ds.GetRoomStatusByRoomId(Room201).Status);
            Assert.Equal(25m, ds.GetTransactionById(to).TotalPaiedAmount);
            Assert.True(ds.ExecuteCancelPaymentCmd(new CancelPayment { TransactionId = to }).IsSuccess);
            Assert.Equal(1, ds.GetRoomStatusByRoomId(Room202).Status);
            Assert.Equal(0m, ds.GetTransactionById(to).TotalPaiedAmount);
            ds.ExecutePaymentCmd(new Payment { TransactionId = to, CashAmount = 15, ConcessionAmount = 10 });
            Assert.True(ds.ExecuteCompleteTransactionCmd(new CompleteTransaction { TransactionId = to }).IsSuccess);
            Assert.All(new[] { Room201, Room202 }, r => Assert.Equal(0, ds.GetRoomStatusByRoomId(r).Status));
            Assert.Equal(15m, ds.GetTransactionById(to).TotalPaiedAmount);
        }

        [Fact]
        public void HeldTransactionFreesItsRoomsUntilPaid()
        {
            var trans = Open(Room103);
            // Holding frees the room at once. The held search matches on part of the customer
            // name.
            Assert.True(ds.ExecuteHoldTransactionCmd(new HoldTransaction { TransactionId = trans }).IsSuccess);
            Assert.Equal(0, ds.GetRoomStatusByRoomId(Room103).Status);
            Assert.Contains(ds.SearchTransactionsHeld("张"), t => t.TransactionId == trans);
            Assert.DoesNotContain(ds.SearchTransactionsHeld("王"), t => t.TransactionId == trans);
            // A held transaction cannot be completed. A payment, even one with no amounts, moves
            // it to state 1 and off the held list.
            Assert.False(ds.ExecuteCompleteTransactionCmd(trans, "u1").IsSuccess);
            Assert.True(ds.ExecutePaymentCmd(new Payment { TransactionId = trans }).IsSuccess);
            Assert.Equal(1, ds.GetTransactionById(trans).State);
            Assert.DoesNotContain(ds.SearchTransactionsHeld(""), t => t.TransactionId == trans);
        }

        [Fact]
        public void ReportsAndSearchesReturnWhatTransactionsHold()
        {
            var (fixedItem, _) = Menu();
            var trans = Open(Room103);
            Assert.True(ds.ExecuteUpdateTransactionInfoCmd(new UpdateTransactionInfo
            {
                TransactionId = trans, TransactionRoomId = ds.GetTransactionRoomByTransId(trans).Single().TransactionRoomId,
                CustomerName = "李四", CustomerCount = 2, RoomFeePlanId = ds.GetAllRoomFeePlan()[0].RoomFeePlanId, RoomFeeType = 1
            }).IsSuccess);
            Assert.Equal("李四", ds.GetTransactionById(trans).CustomerName);
            ds.ExecuteOrderItemCmd(fixedItem, trans, Guid.NewGuid(), 0, 4, 0, "", 0, "u1", "", null);
            ds.ExecuteConfirmOrderCmd(trans);
            var serial = ds.GetTransactionById(trans).SerialNumber;
            // A serial number match ignores the dates. An empty or null serial searches the date
            // range instead.
            Assert.Equal(trans, ds.GetTransactionsByTransSerialNumOrDateRange(serial, DateTime.MinValue, DateTime.MinValue).Single().TransactionId);
            Assert.Contains(ds.GetTransactionsByTransSerialNumOrDateRange("", DateTime.Today, DateTime.Today.AddDays(1)), t => t.TransactionId == trans);
            Assert.Empty(ds.GetTransactionsByTransSerialNumOrDateRange(null, DateTime.Today.AddDays(1), DateTime.Today.AddDays(2)));

            var before = ds.GetDailyStatusReport(DateTime.Today, DateTime.Today.AddDays(1));
            ds.ExecuteCompleteTransactionCmd(trans, "u1");
            var after = ds.GetDailyStatusReport(DateTime.Today, DateTime.Today.AddDays(1));
            decimal Paid(Restaurant.ReadModel.Entities.DailyStatusReport r) => r.TransactionStatus.Where(s => s.State == 1).Sum(s => s.TotalPaiedAmount);
            // The report is read before and after because other transactions of the same day are
            // counted too. Four lines at 12.50 add 50, all of it in cash.
            Assert.Equal(50m, Paid(after) - Paid(before));
            Assert.Equal(50m, after.TransactionStatus.Single(s => s.State == 1).CashAmount - before.TransactionStatus.Where(s => s.State == 1).Sum(s => s.CashAmount));
            Assert.Contains(after.ItemCategroyStatus, c => c.ItemCateLogTitle == "热菜" && c.Amount >= 4);
        }

        [Fact]
        public void ItemCatalogueCueAndVoidReasonMaintenanceRoundTrips()
        {
            string code = Code();
            Assert.True(ds.ExecuteCreateItemCatelogCmd("凉菜", code).IsSuccess);
            var catelog = ds.GetAllItemCatelog().Single(c => c.IndexCode == code);
            // Guid.Empty checks against every entry. An entry's own ID excludes itself, so saving
            // it unchanged does not clash.
            Assert.True(ds.ItemCatelogIndexCodeExist(Guid.Empty, code));
            Assert.False(ds.ItemCatelogIndexCodeExist(catelog.ItemCatelogId, code));
            Assert.Equal("索引码已存在", ds.ExecuteCreateItemCatelogCmd("重复", code).Message);
            Assert.True(ds.ExecuteUpdateItemCatelogCmd(catelog.ItemCatelogId, "冷菜", code).IsSuccess);
            Assert.Equal("冷菜", ds.GetItemCatelogById(catelog.ItemCatelogId).Title);

            Assert.True(ds.ExecuteCreateItemCmd(new Restaurant.Command.Item.CreateItem { ItemCatelogId = catelog.ItemCatelogId, Title = "拍黄瓜", IndexCode = code, Price = 6, ImgFileName = "a.png" }).IsSuccess);
            var item = ds.GetAllItem().Single(i => i.IndexCode == code);
            Assert.True(ds.ItemIndexCodeExist(Guid.Empty, code));
            Assert.False(ds.ItemIndexCodeExist(item.ItemId, code));
            Assert.Equal("索引码已存在", ds.ExecuteCreateItemCmd("x", catelog.ItemCatelogId, true, 0, 0, "", "", false, code, "", "").Message);
            // The image file name is not sent on update, yet "a.png" is kept.
            Assert.True(ds.ExecuteUpdateItemCmd(new Restaurant.Command.Item.UpdateItem { ItemId = item.ItemId, ItemCatelogId = catelog.ItemCatelogId, Title = "拍黄瓜", IndexCode = code, Price = 7 }).IsSuccess);
            item = ds.GetItemById(item.ItemId);
            Assert.Equal(7m, item.Price);
            Assert.Equal("a.png", item.ImgFileName);
            // A category still holding items cannot be deleted. It can be once its item is gone.
            Assert.Equal("类别下还有菜品，无法删除。", ds.ExecuteDeleteItemCatelogCmd(catelog.ItemCatelogId).Message);
            Assert.True(ds.ExecuteDeleteItemCmd(item.ItemId).IsSuccess);
            Assert.Null(ds.GetItemById(item.ItemId));
            Assert.False(ds.ExecuteDeleteItemCmd(item.ItemId).IsSuccess);
            Assert.False(ds.ExecuteUpdateItemCmd(item.ItemId, "x", catelog.ItemCatelogId, true, 0, 0, "", "", false, Code(), "", null).IsSuccess);
            Assert.True(ds.ExecuteDeleteItemCatelogCmd(catelog.ItemCatelogId).IsSuccess);

            Assert.True(ds.ExecuteCreateOrderCueCmd("少盐", code).IsSuccess);
            // A second cue with the same index code is refused.
            Assert.False(ds.ExecuteCreateOrderCueCmd(new Restaurant.Command.OrderCue.CreateOrderCue { OrderCue = "少盐", IndexCode = code }).IsSuccess);
            var cue = ds.GetAllOrderCue().Single(c => c.IndexCode == code);
            Assert.True(ds.ExecuteDeleteOrderCueCmd(new Restaurant.Command.OrderCue.DeleteOrderCue { OrderCueId = cue.OrderCueId }).IsSuccess);
            Assert.DoesNotContain(ds.GetAllOrderCue(), c => c.IndexCode == code);

            Assert.True(ds.ExecuteCreateItemVoidReasonCmd("上错", code).IsSuccess);
            var reason = ds.GetAllItemVoidReason().Single(c => c.IndexCode == code);
            Assert.True(ds.ExecuteDeleteItemVoidReasonCmd(reason.ItemVoidReasonId).IsSuccess);
            // A second delete of the same reason fails.
            Assert.False(ds.ExecuteDeleteItemVoidReasonCmd(reason.ItemVoidReasonId).IsSuccess);
        }

        [Fact]
        public void FunctionsAndUsersComeFromTheDatabase()
        {
            Assert.True(ds.IsFunctionAuthorized((int)AuthorizedItem.ItemManagement));
            Assert.True(ds.IsFunctionAuthorized(Restaurant.Infrastructure.Crosscutting.FunctionNo.ReportMergeTransaction));
            // Function numbers unknown to the database raise a FaultException. Passwords are
            // compared case-sensitively.
            Assert.Throws<FaultException>(() => ds.IsFunctionAuthorized(99));
            Assert.True(ds.ValidateUser("admin", "admin"));
            Assert.False(ds.ValidateUser("admin", "Admin"));
            Assert.Null(ds.GetRoomStatusByRoomId(Guid.NewGuid()));
            Assert.Equal("房台不存在。", ds.ExecuteOpenRoomCmd(new OpenRoom { RoomId = Guid.NewGuid() }).Message);
        }

        [Theory]
        [InlineData("宫保鸡丁", "GBJD")]
        [InlineData("可乐 330ml", "KL330ML")]
        [InlineData("", "")]
        public void PinYinInitials(string title, string shortCut)
        {
            Assert.Equal(shortCut, ConvertToPinYin.Convert(title));
        }
    }
}
