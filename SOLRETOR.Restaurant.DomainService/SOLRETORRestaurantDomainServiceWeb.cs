using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using SOLRETOR.Restaurant.Command.Item;
using SOLRETOR.Restaurant.Command.ItemCatelog;
using SOLRETOR.Restaurant.Command.OrderCue;
using SOLRETOR.Restaurant.Command.Transaction;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.ReadModel.Entities;

namespace SOLRETOR.Restaurant.DomainService
{
    /// <summary>
    /// The domain service on PostgreSQL (connection string SOLRETOR_RM_CONN). Room status: 0 free,
    /// 1 in use, 2 paid and to be cleared. Transaction state: 0 open, 1 completed, 2 held, 3 voided,
    /// 5 merged. Item type: 0 ordered, 1 gift, 2 voided; only confirmed items count. A command that
    /// fails returns IsSuccess false in-process and throws a FaultException to a WCF client.
    /// </summary>
    // Mono's service host sends a FaultException's reason only when exception details are included.
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public class SOLRETORRestaurantDomainServiceWeb : IRSTRestaurantDomainService
    {
        /// <summary>
        /// The left join keeps free rooms, which have no transaction, with null ext_ fields.
        /// Callers append their where or order by after the trailing space.
        /// </summary>
        const string RoomStatusSql = @"select r.room_id, r.title room_title, r.short_cut room_short_cut, r.enabled room_enabled,
 r.floor_id, f.title floor_title, r.status, r.transaction_id, t.customer_count ext_trans_customer_count,
 t.serial_number ext_trans_serial_number, t.start_time ext_trans_start_time, t.total_amount ext_trans_total_amount,
 t.total_item_consumption_amount ext_trans_total_item_consumption_amount,
 t.total_room_consumption_amount ext_trans_total_room_consumption_amount
 from room r join floor f on f.floor_id = r.floor_id left join ""transaction"" t on t.transaction_id = r.transaction_id ";

        static T Read<T>(Func<Db, T> query)
        {
            using (var db = new Db()) return query(db);
        }

        /// <summary>
        /// Commit runs only when the command returns without throwing. On an error the Db is
        /// disposed without a commit.
        /// </summary>
        static CommandResult Run(Action<Db> command)
        {
            try
            {
                using (var db = new Db())
                {
                    command(db);
                    db.Commit();
                }
                return new CommandResult { IsSuccess = true, Message = "" };
            }
            catch (Exception e)
            {
                // Inside a WCF call the error goes to the client as a fault carrying the message.
                // Called in-process, it comes back as a failed result instead.
                if (OperationContext.Current != null) throw new FaultException(e.Message);
                return new CommandResult { IsSuccess = false, Message = e.Message, Exception = e };
            }
        }

        static Exception Fail(string message)
        {
            return new InvalidOperationException(message);
        }

        /// <summary>
        /// A null room_fee_plan_id matches no plan in Recalculate's join, so that room adds nothing
        /// to the room total.
        /// </summary>
        static object NullIfEmpty(Guid id)
        {
            return id == Guid.Empty ? (object)null : id;
        }

        /// <summary>Locks the transaction; it must exist and be in one of the states.</summary>
        static Transaction LockTransaction(Db db, Guid transactionId, params int[] states)
        {
            // "for update" keeps the row locked until the Db commits or is disposed. Concurrent
            // commands on the same transaction therefore wait for each other.
            var t = db.Query<Transaction>(@"select * from ""transaction"" where transaction_id = @p0 for update", transactionId).FirstOrDefault();
            if (t == null) throw Fail("账单不存在。");
            if (!states.Contains(t.State)) throw Fail("账单状态不允许此操作。");
            return t;
        }

        /// <summary>Item amounts, gifts, room fees and the total (items and room fees) of a transaction, from its confirmed items and rooms.</summary>
        static void Recalculate(Db db, Guid transactionId)
        {
            // Both totals live in one statement because every SET expression in one UPDATE reads
            // the row as it was before it. Voided lines (type 2) and unconfirmed lines never
            // count. Gifts are valued at price × quantity, since their stored amount is 0.
            // Example: ordered 2 × 30, a gift of 1 × 20 and a room plan of 100 give items 60,
            // gifts 20 and rooms 100.
            db.Exec(@"update ""transaction"" t set
 total_item_consumption_amount = coalesce((select sum(amount) from transaction_item i where i.transaction_id = t.transaction_id and confirmed and trans_item_type = 0), 0),
 total_gift_amount = coalesce((select sum(price * quantity) from transaction_item i where i.transaction_id = t.transaction_id and confirmed and trans_item_type = 1), 0),
 total_room_consumption_amount = coalesce((select sum(p.price) from transaction_room tr join room_fee_plan p on p.room_fee_plan_id = tr.room_fee_plan_id where tr.transaction_id = t.transaction_id), 0)
 where transaction_id = @p0", transactionId);
            // This is a separate statement so it reads the new totals from the update above. Gifts
            // stay out of the total, so in the example the total is 160.
            db.Exec(@"update ""transaction"" set total_amount = total_item_consumption_amount + total_room_consumption_amount
 where transaction_id = @p0", transactionId);
        }

        /// <summary>
        /// Status 0 also clears transaction_id, after which the rooms no longer match this
        /// transaction. Statuses 1 and 2 keep the link, which is how a later call can still find
        /// them.
        /// </summary>
        static void SetRooms(Db db, Guid transactionId, int status)
        {
            db.Exec("update room set status = @p1, transaction_id = @p2 where transaction_id = @p0",
                transactionId, status, status == 0 ? (object)null : transactionId);
        }

        static void CheckIndexCode(Db db, string table, Guid excludeId, string indexCode)
        {
            // The table name doubles as the id column prefix, so "item" checks item_id. A null
            // index code is compared as an empty string.
            if (db.Exists("select 1 from " + table + " where index_code = @p0 and " + table + "_id <> @p1", indexCode ?? "", excludeId))
                throw Fail("索引码已存在");
        }

        static void Found(int rows, string message)
        {
            if (rows == 0) throw Fail(message);
        }

        /// <summary>Signs in against app_user: the password's SHA-256 must match.</summary>
        public bool ValidateUser(string userCode, string password)
        {
            // The hash is computed in the database as lowercase hex of SHA-256 over the password's
            // UTF-8 bytes. A null code or password is compared as an empty string.
            return Read(db => db.Exists("select 1 from app_user where user_code = @p0 and password_hash = encode(sha256(convert_to(@p1, 'UTF8')), 'hex')",
                userCode ?? "", password ?? ""));
        }

        public bool IsFunctionAuthorized(int functionNo)
        {
            // This never returns false. An unknown function number throws a FaultException, even
            // when called in-process.
            if (!Read(db => db.Exists("select 1 from function_auth where function_no = @p0", functionNo)))
                throw new FaultException("未授权的功能：" + functionNo);
            return true;
        }

        #region Rooms and floors

        public List<Floor> GetAllFloor()
        {
            return Read(db => db.Query<Floor>("select floor_id, title from floor order by sort_order"));
        }

        public List<RoomStatus> GetAllRoomStatus()
        {
            return Read(db => db.Query<RoomStatus>(RoomStatusSql + "order by f.sort_order, r.title"));
        }

        public RoomStatus GetRoomStatusByRoomId(Guid roomId)
        {
            return Read(db => db.Query<RoomStatus>(RoomStatusSql + "where r.room_id = @p0", roomId).FirstOrDefault());
        }

        public List<RoomFeePlan> GetAllRoomFeePlan()
        {
            return Read(db => db.Query<RoomFeePlan>("select * from room_fee_plan order by title"));
        }

        #endregion

        #region Transactions

        public Transaction GetTransactionById(Guid transactionId)
        {
            return Read(db => db.Query<Transaction>(@"select * from ""transaction"" where transaction_id = @p0", transactionId).FirstOrDefault());
        }

        public List<TransactionRoom> GetTransactionRoomByTransId(Guid transactionId)
        {
            return Read(db => db.Query<TransactionRoom>(@"select tr.*, r.title room_title from transaction_room tr
 join room r on r.room_id = tr.room_id where tr.transaction_id = @p0 order by r.title", transactionId));
        }

        static List<TransactionItem> Items(Db db, Guid transactionId, bool confirmed)
        {
            return db.Query<TransactionItem>("select * from transaction_item where transaction_id = @p0 and confirmed = @p1 order by order_time, item_title",
                transactionId, confirmed);
        }

        public List<TransactionItem> GetTransactionItemConfirmedByTransId(Guid transactionId)
        {
            return Read(db => Items(db, transactionId, true));
        }

        public List<TransactionItem> GetTransactionItemNotConfirmedByTransId(Guid transactionId)
        {
            return Read(db => Items(db, transactionId, false));
        }

        /// <summary>
        /// Returns null when no transaction has this id.
        /// </summary>
        public Receipt GetReceipt(Guid transactionId)
        {
            var transaction = GetTransactionById(transactionId);
            if (transaction == null) return null;
            return new Receipt { Transaction = transaction, TransactionItems = GetTransactionItemConfirmedByTransId(transactionId) };
        }

        /// <summary>Held transactions awaiting payment whose serial number, customer, phone or company holds the keyword.</summary>
        public List<Transaction> SearchTransactionsHeld(string keyword)
        {
            // The keyword is trimmed and wrapped in %, and the match ignores case. An empty
            // keyword matches every held row whose searched field is not null. A % or _ typed in
            // the keyword acts as a wildcard.
            return Read(db => db.Query<Transaction>(@"select * from ""transaction"" where state = 2 and (serial_number ilike @p0
 or customer_name ilike @p0 or customer_phone ilike @p0 or customer_company ilike @p0) order by start_time",
                "%" + (keyword ?? "").Trim() + "%"));
        }

        /// <summary>By serial number when one is given, else those started from startDate up to (not including) endDate.</summary>
        public List<Transaction> GetTransactionsByTransSerialNumOrDateRange(string serialNumber, DateTime startDate, DateTime endDate)
        {
            // A serial made only of whitespace counts as none, and the date range is used instead.
            // The end date is excluded.
            if (!string.IsNullOrWhiteSpace(serialNumber))
                return Read(db => db.Query<Transaction>(@"select * from ""transaction"" where serial_number = @p0", serialNumber.Trim()));
            return Read(db => db.Query<Transaction>(@"select * from ""transaction"" where start_time >= @p0 and start_time < @p1 order by start_time",
                startDate, endDate));
        }

        public DailyStatusReport GetDailyStatusReport(DateTime startDate, DateTime endDate)
        {
            // The first list groups by state, with a missing customer count taken as 0. The second
            // takes only completed transactions and confirmed ordered items. The quantity sum goes
            // into the field named amount, and the money goes into consumption_amount.
            return Read(db => new DailyStatusReport
            {
                TransactionStatus = db.Query<DailyStatusTransaction>(@"select state, count(*) total_count,
 sum(total_item_consumption_amount) total_item_consumption_amount, sum(total_room_consumption_amount) total_room_consumption_amount, coalesce(sum(customer_count), 0) total_customer_count,
 sum(cash_amount) cash_amount, sum(total_gift_amount) total_gift_amount, sum(coupons_amount) coupons_amount,
 sum(total_discount_amount) total_discount_amount, sum(concession_amount) concession_amount, sum(total_amount) total_amount,
 sum(total_paied_amount) total_paied_amount
 from ""transaction"" where start_time >= @p0 and start_time < @p1 group by state order by state", startDate, endDate),
                ItemCategroyStatus = db.Query<DailyStatusItemCategroy>(@"select c.title item_cate_log_title, sum(ti.amount) consumption_amount,
 sum(ti.quantity) amount from transaction_item ti join ""transaction"" t on t.transaction_id = ti.transaction_id
 join item i on i.item_id = ti.item_id join item_catelog c on c.item_catelog_id = i.item_catelog_id
 where t.state = 1 and ti.confirmed and ti.trans_item_type = 0 and t.start_time >= @p0 and t.start_time < @p1
 group by c.title order by c.title", startDate, endDate)
            });
        }

        public List<MergeTransactionReport> GetMergeTransactionReport(DateTime startDate, DateTime endDate)
        {
            return Read(db => db.Query<MergeTransactionReport>(@"select m.from_room_title merged_from_room_title,
 f.serial_number merged_from_trans_serial_number, m.to_room_title merged_to_room_title, t.serial_number merged_to_trans_serial_number,
 m.merge_time datetime, m.user_code from merge_record m join ""transaction"" f on f.transaction_id = m.from_transaction_id
 join ""transaction"" t on t.transaction_id = m.to_transaction_id where m.merge_time >= @p0 and m.merge_time < @p1 order by m.merge_time",
                startDate, endDate));
        }

        public CommandResult ExecuteOpenRoomCmd(Guid roomId, string userCode, string customerName, int customerCount, string customerPhone, string customerCompany, Guid roomFeePlanId, int roomFeeType, string remark, string manualNumber)
        {
            return ExecuteOpenRoomCmd(new OpenRoom
            {
                RoomId = roomId, UserCode = userCode, CustomerName = customerName, CustomerCount = customerCount, CustomerPhone = customerPhone,
                CustomerCompany = customerCompany, RoomFeePlanId = roomFeePlanId, RoomFeeType = roomFeeType, Remark = remark, ManualNumber = manualNumber
            });
        }

        /// <summary>A free, enabled room gets a new open transaction and is in use.</summary>
        public CommandResult ExecuteOpenRoomCmd(OpenRoom cmd)
        {
            return Run(db =>
            {
                // The room row is locked, so two opens of the same room run one after the other.
                // The second one sees status 1 and fails.
                var room = db.Query<RoomStatus>("select room_id, enabled room_enabled, status from room where room_id = @p0 for update", cmd.RoomId).FirstOrDefault();
                if (room == null) throw Fail("房台不存在。");
                if (!room.RoomEnabled || room.Status != 0) throw Fail("房台不是空闲状态，无法开台。");
                var id = Guid.NewGuid();
                // The serial is the database's current date as YYYYMMDD followed by the sequence
                // value padded to six digits. Sequence value 42 gives the date digits then
                // "000042". lpad cuts a longer value down to six characters.
                db.Exec(@"insert into ""transaction"" (transaction_id, serial_number, start_time, user_code, customer_name, customer_count,
 customer_phone, customer_company, remark, manual_number) values (@p0, to_char(localtimestamp, 'YYYYMMDD') || lpad(nextval('transaction_serial')::text, 6, '0'),
 localtimestamp, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                    id, cmd.UserCode, cmd.CustomerName, cmd.CustomerCount, cmd.CustomerPhone, cmd.CustomerCompany, cmd.Remark, cmd.ManualNumber);
                // No column list: the values follow the table order of id, transaction, room, fee
                // plan and fee type.
                db.Exec("insert into transaction_room values (@p0, @p1, @p2, @p3, @p4)", Guid.NewGuid(), id, cmd.RoomId, NullIfEmpty(cmd.RoomFeePlanId), cmd.RoomFeeType);
                db.Exec("update room set status = 1, transaction_id = @p1 where room_id = @p0", cmd.RoomId, id);
                // This sets the opening room fee from the plan. A plan of Guid.Empty is stored as
                // null and adds no fee.
                Recalculate(db, id);
            });
        }

        /// <summary>The open transaction moves from one of its rooms to a free one.</summary>
        public CommandResult ExecuteChangeRoomCmd(ChangeRoom cmd)
        {
            return Run(db =>
            {
                LockTransaction(db, cmd.TransactionId, 0);
                if (!db.Exists("select 1 from room where room_id = @p0 and enabled and status = 0", cmd.ChangeToRoomId))
                    throw Fail("目标房台不是空闲状态。");
                // Zero rows means the from room is not on this transaction, and the command fails.
                Found(db.Exec("update transaction_room set room_id = @p2 where transaction_id = @p0 and room_id = @p1",
                    cmd.TransactionId, cmd.ChangeFromRoomId, cmd.ChangeToRoomId), "房台不属于该账单。");
                // The old room is freed and the new one takes over. The room fee stays the same,
                // because the fee plan stays on the transaction_room row.
                db.Exec("update room set status = 0, transaction_id = null where room_id = @p0", cmd.ChangeFromRoomId);
                db.Exec("update room set status = 1, transaction_id = @p1 where room_id = @p0", cmd.ChangeToRoomId, cmd.TransactionId);
            });
        }

        /// <summary>The rooms and items of one open transaction join another; the first is left merged (5).</summary>
        public CommandResult ExecuteMergeTransactionCmd(MergeTransaction cmd)
        {
            return Run(db =>
            {
                // Without this check the transaction's rows would move onto itself, and it would
                // then be marked merged while it still owns its rooms.
                if (cmd.FromTransactionId == cmd.ToTransactionId) throw Fail("不能与自身合台。");
                LockTransaction(db, cmd.FromTransactionId, 0);
                LockTransaction(db, cmd.ToTransactionId, 0);
                // {0} becomes 1 or 2, so this lists the room titles of @p1 (from) or @p2 (to),
                // comma-separated. It has to run before the rooms move below; afterwards the from
                // list would be empty.
                const string titles = "(select string_agg(r.title, ',' order by r.title) from transaction_room tr join room r on r.room_id = tr.room_id where tr.transaction_id = @p{0})";
                db.Exec("insert into merge_record values (@p0, @p1, @p2, " + string.Format(titles, 1) + ", " + string.Format(titles, 2) + ", localtimestamp, @p3)",
                    Guid.NewGuid(), cmd.FromTransactionId, cmd.ToTransactionId, cmd.UserCode);
                db.Exec("update transaction_item set transaction_id = @p1 where transaction_id = @p0", cmd.FromTransactionId, cmd.ToTransactionId);
                db.Exec("update transaction_room set transaction_id = @p1 where transaction_id = @p0", cmd.FromTransactionId, cmd.ToTransactionId);
                // Rooms keep their status and only change owner to the target transaction.
                db.Exec("update room set transaction_id = @p1 where transaction_id = @p0", cmd.FromTransactionId, cmd.ToTransactionId);
                db.Exec(@"update ""transaction"" set state = 5, end_time = localtimestamp where transaction_id = @p0", cmd.FromTransactionId);
                // The merged transaction has no items or rooms left, so its amounts become 0.
                Recalculate(db, cmd.FromTransactionId);
                Recalculate(db, cmd.ToTransactionId);
            });
        }

        public CommandResult ExecuteCompleteTransactionCmd(Guid transactionId, string userCode)
        {
            return ExecuteCompleteTransactionCmd(new CompleteTransaction { TransactionId = transactionId, UserCode = userCode });
        }

        /// <summary>An open transaction is completed and its rooms are free; one with no payment is paid in full in cash.</summary>
        public CommandResult ExecuteCompleteTransactionCmd(CompleteTransaction cmd)
        {
            return Run(db =>
            {
                LockTransaction(db, cmd.TransactionId, 0);
                Recalculate(db, cmd.TransactionId);
                // This applies only when no payment or relief has been recorded, so an earlier
                // payment stays as entered. Example: a total of 160 becomes cash 160 and paid 160.
                // Recalculate has to run first so the total is current.
                db.Exec(@"update ""transaction"" set cash_amount = total_amount, total_paied_amount = total_amount where transaction_id = @p0
 and cash_amount = 0 and coupons_amount = 0 and concession_amount = 0 and total_discount_amount = 0", cmd.TransactionId);
                db.Exec(@"update ""transaction"" set state = 1, end_time = localtimestamp where transaction_id = @p0", cmd.TransactionId);
                SetRooms(db, cmd.TransactionId, 0);
            });
        }

        /// <summary>
        /// The bill is paid (cash and coupons) or let off (concession, discount). An open one's rooms
        /// are then to be cleared; a held one is completed.
        /// </summary>
        public CommandResult ExecutePaymentCmd(Payment cmd)
        {
            return Run(db =>
            {
                var t = LockTransaction(db, cmd.TransactionId, 0, 2);
                Recalculate(db, cmd.TransactionId);
                // Only cash and coupons count as paid; concession and discount do not. Example:
                // cash 100 and coupons 50 give a paid amount of 150.
                db.Exec(@"update ""transaction"" set cash_amount = @p1, coupons_amount = @p2, concession_amount = @p3, total_discount_amount = @p4,
 total_paied_amount = @p1 + @p2 where transaction_id = @p0", cmd.TransactionId, cmd.CashAmount, cmd.CouponsAmount, cmd.ConcessionAmount, cmd.TotalDiscountAmount);
                // A held transaction's rooms were already freed when it was held, so it is only
                // completed. An open one stays in state 0 with its rooms at status 2, so payment
                // can still be cancelled or the bill completed.
                if (t.State == 2)
                    db.Exec(@"update ""transaction"" set state = 1, end_time = localtimestamp where transaction_id = @p0", cmd.TransactionId);
                else
                    SetRooms(db, cmd.TransactionId, 2);
            });
        }

        /// <summary>A paid open transaction is unpaid again, its rooms in use.</summary>
        public CommandResult ExecuteCancelPaymentCmd(CancelPayment cmd)
        {
            return Run(db =>
            {
                LockTransaction(db, cmd.TransactionId, 0);
                db.Exec(@"update ""transaction"" set cash_amount = 0, coupons_amount = 0, concession_amount = 0, total_discount_amount = 0,
 total_paied_amount = 0 where transaction_id = @p0", cmd.TransactionId);
                // This finds the rooms through the transaction_id that status 2 kept and puts them
                // back in use.
                SetRooms(db, cmd.TransactionId, 1);
            });
        }

        /// <summary>The open transaction is held on the customer's account (state 2) and its rooms are free.</summary>
        public CommandResult ExecuteHoldTransactionCmd(HoldTransaction cmd)
        {
            return Run(db =>
            {
                LockTransaction(db, cmd.TransactionId, 0);
                db.Exec(@"update ""transaction"" set state = 2 where transaction_id = @p0", cmd.TransactionId);
                SetRooms(db, cmd.TransactionId, 0);
            });
        }

        public CommandResult ExecuteVoidTransactionCmd(VoidTransaction cmd)
        {
            return Run(db =>
            {
                LockTransaction(db, cmd.TransactionId, 0, 2);
                db.Exec(@"update ""transaction"" set state = 3, end_time = localtimestamp where transaction_id = @p0", cmd.TransactionId);
                SetRooms(db, cmd.TransactionId, 0);
            });
        }

        /// <summary>The bill is checked: its amounts are computed again from its items and rooms.</summary>
        public CommandResult ExecuteCheckOutTransactionCmd(CheckOutTransaction cmd)
        {
            return Run(db =>
            {
                LockTransaction(db, cmd.TransactionId, 0, 1, 2, 3, 5);
                Recalculate(db, cmd.TransactionId);
            });
        }

        public CommandResult ExecuteUpdateTransactionInfoCmd(UpdateTransactionInfo cmd)
        {
            return Run(db =>
            {
                LockTransaction(db, cmd.TransactionId, 0, 2);
                db.Exec(@"update ""transaction"" set customer_name = @p1, customer_count = @p2, customer_phone = @p3, customer_company = @p4,
 remark = @p5, manual_number = @p6 where transaction_id = @p0", cmd.TransactionId, cmd.CustomerName, cmd.CustomerCount,
                    cmd.CustomerPhone, cmd.CustomerCompany, cmd.Remark, cmd.ManualNumber);
                // Only the row whose two ids both match changes. An id from another transaction
                // updates nothing and raises no error.
                db.Exec("update transaction_room set room_fee_plan_id = @p2, room_fee_type = @p3 where transaction_id = @p0 and transaction_room_id = @p1",
                    cmd.TransactionId, cmd.TransactionRoomId, NullIfEmpty(cmd.RoomFeePlanId), cmd.RoomFeeType);
                Recalculate(db, cmd.TransactionId);
            });
        }

        #endregion

        #region Transaction items

        public CommandResult ExecuteOrderItemCmd(Guid itemId, Guid transactionId, Guid transactionItemId, int transItemType, decimal quantity, decimal price, string orderCue, int prepareType, string orderUserCode, string orderTerminal, DateTime? orderTime)
        {
            return ExecuteOrderItemCmd(new OrderItem
            {
                ItemId = itemId, TransactionId = transactionId, TransactionItemId = transactionItemId, TransItemType = transItemType, Quantity = quantity,
                Price = price, OrderCue = orderCue, PrepareType = prepareType, OrderUserCode = orderUserCode, OrderTerminal = orderTerminal, OrderTime = orderTime
            });
        }

        /// <summary>
        /// An item joins the open transaction, not yet confirmed. Its price is the menu's unless the
        /// item allows another; an ordered item (type 0) costs price × quantity, a gift nothing.
        /// </summary>
        public CommandResult ExecuteOrderItemCmd(OrderItem cmd)
        {
            return Run(db =>
            {
                // Unconfirmed lines do not count in the amounts, so no Recalculate runs here.
                LockTransaction(db, cmd.TransactionId, 0);
                var item = db.Query<Item>("select * from item where item_id = @p0", cmd.ItemId).FirstOrDefault();
                if (item == null) throw Fail("菜品不存在。");
                if (cmd.Quantity <= 0) throw Fail("数量必须大于零。");
                // The client's price is used only when the item allows it. Otherwise a null menu
                // price becomes 0. Example: 2.5 × 40 gives an amount of 100 for type 0, and 0 for
                // any other type.
                decimal price = item.CanOverridePrice ? cmd.Price : item.Price ?? 0;
                // With Guid.Empty a new line id is made; otherwise the caller's id is kept. A
                // missing order time falls back to this server's local clock.
                db.Exec(@"insert into transaction_item (transaction_item_id, transaction_id, item_id, item_title, unit, trans_item_type, quantity,
 price, amount, order_cue, prepare_type, order_user_code, order_terminal, order_time) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13)",
                    cmd.TransactionItemId == Guid.Empty ? Guid.NewGuid() : cmd.TransactionItemId, cmd.TransactionId, cmd.ItemId, item.Title, item.Unit,
                    cmd.TransItemType, cmd.Quantity, price, cmd.TransItemType == 0 ? price * cmd.Quantity : 0, cmd.OrderCue, cmd.PrepareType,
                    cmd.OrderUserCode, cmd.OrderTerminal, cmd.OrderTime ?? DateTime.Now);
            });
        }

        public CommandResult ExecuteRemoveTransItemCmd(RemoveItem cmd)
        {
            // Only unconfirmed lines can be removed. They never counted in the amounts, so no
            // recalculation follows.
            return Run(db => Found(db.Exec("delete from transaction_item where transaction_id = @p0 and transaction_item_id = @p1 and not confirmed",
                cmd.TransactionId, cmd.TransactionItemId), "菜品不存在或已落单。"));
        }

        public CommandResult ExecuteConfirmOrderCmd(Guid transactionId)
        {
            return ExecuteConfirmOrderCmd(new ConfirmOrder { TransactionId = transactionId });
        }

        /// <summary>The ordered items of the transaction are confirmed and counted in its amounts.</summary>
        public CommandResult ExecuteConfirmOrderCmd(ConfirmOrder cmd)
        {
            return Run(db =>
            {
                LockTransaction(db, cmd.TransactionId, 0);
                // Zero rows fails, so confirming a second time with nothing new is an error.
                Found(db.Exec("update transaction_item set confirmed = true where transaction_id = @p0 and not confirmed", cmd.TransactionId),
                    "没有未落单的菜品。");
                Recalculate(db, cmd.TransactionId);
            });
        }

        public CommandResult ExecuteVoidTransactionItemCmd(Guid transactionId, Guid itemId, decimal quantity, string voidReason, string userCode)
        {
            return ExecuteVoidTransactionItemCmd(new VoidTransactionItem { TransactionId = transactionId, ItemId = itemId, Quantity = quantity, VoidReason = voidReason, UserCode = userCode });
        }

        /// <summary>
        /// The quantity of an item is taken back from its confirmed lines, latest first: a line taken
        /// whole becomes voided (type 2, no amount); a line taken in part keeps the rest and a voided
        /// line holds the part taken.
        /// </summary>
        public CommandResult ExecuteVoidTransactionItemCmd(VoidTransactionItem cmd)
        {
            return Run(db =>
            {
                LockTransaction(db, cmd.TransactionId, 0, 2);
                // Gifts (type 1) can be voided as well as ordered items. Newest lines are taken
                // first.
                var lines = db.Query<TransactionItem>(@"select * from transaction_item where transaction_id = @p0 and item_id = @p1
 and confirmed and trans_item_type in (0, 1) order by order_time desc", cmd.TransactionId, cmd.ItemId);
                if (cmd.Quantity <= 0) throw Fail("数量必须大于零。");
                // A line with a null quantity counts as 0 here and in the loop.
                if (cmd.Quantity > lines.Sum(l => l.Quantity ?? 0)) throw Fail("退菜数量超过已点数量。");
                decimal rest = cmd.Quantity;
                // TakeWhile reads rest as it goes, so the loop stops once rest reaches 0. Example:
                // with newest-first lines of 3 and 2 and a quantity of 4 to void, the 3-line is
                // voided whole, leaving 1. The 2-line then drops to 1, and a voided line of 1 is
                // added.
                foreach (var line in lines.TakeWhile(l => rest > 0))
                {
                    decimal quantity = line.Quantity ?? 0;
                    if (quantity <= rest)
                    {
                        db.Exec("update transaction_item set trans_item_type = 2, amount = 0, void_reason = @p1 where transaction_item_id = @p0",
                            line.TransactionItemId, cmd.VoidReason);
                        rest -= quantity;
                        continue;
                    }
                    // Both "quantity" references read the old value, because SET expressions see
                    // the row before the update. Example: a line of 2 at 30 with 1 taken keeps
                    // quantity 1 and amount 30. A gift line keeps amount 0.
                    db.Exec("update transaction_item set quantity = quantity - @p1, amount = case when trans_item_type = 0 then price * (quantity - @p1) else 0 end where transaction_item_id = @p0",
                        line.TransactionItemId, rest);
                    // This insert has no column list, so the select must follow the table's column
                    // order. The new line is confirmed, credits the voiding user and time, and
                    // keeps the hasten count.
                    db.Exec(@"insert into transaction_item select @p1, transaction_id, item_id, item_title, unit, 2, @p2, price, 0, order_cue, prepare_type,
 @p3, order_terminal, localtimestamp, true, @p4, hasten_count from transaction_item where transaction_item_id = @p0",
                        line.TransactionItemId, Guid.NewGuid(), rest, cmd.UserCode, cmd.VoidReason);
                    rest = 0;
                }
                Recalculate(db, cmd.TransactionId);
            });
        }

        public CommandResult ExecuteRaiseTransactionItemCmd(Guid transactionId, Guid transactionItemId, string userCode)
        {
            return ExecuteRaiseTransactionItemCmd(new RaiseTransactionItem { TransactionId = transactionId, TransactionItemId = transactionItemId, UserCode = userCode });
        }

        /// <summary>A confirmed item held until called (prepare type 1) is called: it is made at once (0).</summary>
        public CommandResult ExecuteRaiseTransactionItemCmd(RaiseTransactionItem cmd)
        {
            // Only a confirmed, not voided line that is still held until called matches; anything
            // else fails with the message.
            return Run(db => Found(db.Exec(@"update transaction_item set prepare_type = 0 where transaction_id = @p0 and transaction_item_id = @p1
 and confirmed and prepare_type = 1 and trans_item_type <> 2", cmd.TransactionId, cmd.TransactionItemId), "没有可起的菜品。"));
        }

        public CommandResult ExecuteHastenOrderCmd(Guid transactionId, Guid transactionItemId, string userCode)
        {
            return ExecuteHastenOrderCmd(new HastenOrder { TransactionId = transactionId, TransactionItemId = transactionItemId, UserCode = userCode });
        }

        /// <summary>A confirmed item made at once is hastened: its hasten count goes up.</summary>
        public CommandResult ExecuteHastenOrderCmd(HastenOrder cmd)
        {
            // The same line can be hastened any number of times, each time adding 1.
            return Run(db => Found(db.Exec(@"update transaction_item set hasten_count = hasten_count + 1 where transaction_id = @p0
 and transaction_item_id = @p1 and confirmed and prepare_type = 0 and trans_item_type <> 2", cmd.TransactionId, cmd.TransactionItemId), "没有可催的菜品。"));
        }

        #endregion

        #region Items, catalogues, order cues, void reasons

        public List<Item> GetAllItem()
        {
            return Read(db => db.Query<Item>("select * from item order by index_code"));
        }

        public Item GetItemById(Guid itemId)
        {
            return Read(db => db.Query<Item>("select * from item where item_id = @p0", itemId).FirstOrDefault());
        }

        public List<Item> GetItemByItemCatelogId(Guid itemCatelogId)
        {
            return Read(db => db.Query<Item>("select * from item where item_catelog_id = @p0 order by index_code", itemCatelogId));
        }

        public bool ItemIndexCodeExist(Guid excludeItemId, string indexCode)
        {
            return Read(db => db.Exists("select 1 from item where index_code = @p0 and item_id <> @p1", indexCode ?? "", excludeItemId));
        }

        public CommandResult ExecuteCreateItemCmd(string title, Guid itemCatelogId, bool enabled, decimal costPrice, decimal price, string unit, string produceDepartment, bool canOverridePrice, string indexCode, string shortCut, string imgFileName)
        {
            return ExecuteCreateItemCmd(new CreateItem
            {
                Title = title, ItemCatelogId = itemCatelogId, Enabled = enabled, CostPrice = costPrice, Price = price, Unit = unit, ProduceDepartment = produceDepartment,
                CanOverridePrice = canOverridePrice, IndexCode = indexCode, ShortCut = shortCut, ImgFileName = imgFileName
            });
        }

        public CommandResult ExecuteCreateItemCmd(CreateItem cmd)
        {
            return Run(db =>
            {
                CheckIndexCode(db, "item", Guid.Empty, cmd.IndexCode);
                // No column list, so the values must stay in the item table's column order.
                db.Exec("insert into item values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)", Guid.NewGuid(), cmd.ItemCatelogId,
                    cmd.Title, cmd.Enabled, cmd.CostPrice, cmd.Price, cmd.Unit, cmd.ProduceDepartment, cmd.CanOverridePrice, cmd.IndexCode, cmd.ShortCut, cmd.ImgFileName);
            });
        }

        public CommandResult ExecuteUpdateItemCmd(Guid itemId, string title, Guid itemCatelogId, bool enabled, decimal costPrice, decimal price, string unit, string produceDepartment, bool canOverridePrice, string indexCode, string shortCut, string imgFileName)
        {
            return ExecuteUpdateItemCmd(new UpdateItem
            {
                ItemId = itemId, Title = title, ItemCatelogId = itemCatelogId, Enabled = enabled, CostPrice = costPrice, Price = price, Unit = unit,
                ProduceDepartment = produceDepartment, CanOverridePrice = canOverridePrice, IndexCode = indexCode, ShortCut = shortCut, ImgFileName = imgFileName
            });
        }

        /// <summary>An item's fields change; a null picture name keeps the one it has.</summary>
        public CommandResult ExecuteUpdateItemCmd(UpdateItem cmd)
        {
            return Run(db =>
            {
                CheckIndexCode(db, "item", cmd.ItemId, cmd.IndexCode);
                // A null picture name keeps the stored one. The index code check skips this item's
                // own row.
                Found(db.Exec(@"update item set item_catelog_id = @p1, title = @p2, enabled = @p3, cost_price = @p4, price = @p5, unit = @p6,
 produce_department = @p7, can_override_price = @p8, index_code = @p9, short_cut = @p10, img_file_name = coalesce(@p11, img_file_name) where item_id = @p0",
                    cmd.ItemId, cmd.ItemCatelogId, cmd.Title, cmd.Enabled, cmd.CostPrice, cmd.Price, cmd.Unit, cmd.ProduceDepartment,
                    cmd.CanOverridePrice, cmd.IndexCode, cmd.ShortCut, cmd.ImgFileName), "菜品不存在。");
            });
        }

        public CommandResult ExecuteDeleteItemCmd(Guid itemId)
        {
            return ExecuteDeleteItemCmd(new DeleteItem { ItemId = itemId });
        }

        public CommandResult ExecuteDeleteItemCmd(DeleteItem cmd)
        {
            return Run(db => Found(db.Exec("delete from item where item_id = @p0", cmd.ItemId), "菜品不存在。"));
        }

        public List<ItemCatelog> GetAllItemCatelog()
        {
            return Read(db => db.Query<ItemCatelog>("select * from item_catelog order by index_code"));
        }

        public ItemCatelog GetItemCatelogById(Guid itemCatelogId)
        {
            return Read(db => db.Query<ItemCatelog>("select * from item_catelog where item_catelog_id = @p0", itemCatelogId).FirstOrDefault());
        }

        public bool ItemCatelogIndexCodeExist(Guid excludeItemCatelogId, string indexCode)
        {
            return Read(db => db.Exists("select 1 from item_catelog where index_code = @p0 and item_catelog_id <> @p1", indexCode ?? "", excludeItemCatelogId));
        }

        public CommandResult ExecuteCreateItemCatelogCmd(string title, string indexCode)
        {
            return Run(db =>
            {
                CheckIndexCode(db, "item_catelog", Guid.Empty, indexCode);
                db.Exec("insert into item_catelog values (@p0, @p1, @p2)", Guid.NewGuid(), title, indexCode);
            });
        }

        public CommandResult ExecuteUpdateItemCatelogCmd(Guid itemCatelogId, string title, string indexCode)
        {
            return Run(db =>
            {
                CheckIndexCode(db, "item_catelog", itemCatelogId, indexCode);
                Found(db.Exec("update item_catelog set title = @p1, index_code = @p2 where item_catelog_id = @p0", itemCatelogId, title, indexCode), "类别不存在。");
            });
        }

        public CommandResult ExecuteDeleteItemCatelogCmd(Guid itemCatelogId)
        {
            return ExecuteDeleteItemCatelogCmd(new DeleteItemCatelog { ItemCatelogId = itemCatelogId });
        }

        public CommandResult ExecuteDeleteItemCatelogCmd(DeleteItemCatelog cmd)
        {
            return Run(db =>
            {
                // A category that still has items cannot be deleted.
                if (db.Exists("select 1 from item where item_catelog_id = @p0", cmd.ItemCatelogId)) throw Fail("类别下还有菜品，无法删除。");
                Found(db.Exec("delete from item_catelog where item_catelog_id = @p0", cmd.ItemCatelogId), "类别不存在。");
            });
        }

        public List<OrderCue> GetAllOrderCue()
        {
            return Read(db => db.Query<OrderCue>("select * from order_cue order by index_code"));
        }

        public CommandResult ExecuteCreateOrderCueCmd(string cue, string indexCode)
        {
            return ExecuteCreateOrderCueCmd(new CreateOrderCue { OrderCue = cue, IndexCode = indexCode });
        }

        public CommandResult ExecuteCreateOrderCueCmd(CreateOrderCue cmd)
        {
            return Run(db =>
            {
                CheckIndexCode(db, "order_cue", Guid.Empty, cmd.IndexCode);
                db.Exec("insert into order_cue values (@p0, @p1, @p2)", Guid.NewGuid(), cmd.OrderCue, cmd.IndexCode);
            });
        }

        public CommandResult ExecuteDeleteOrderCueCmd(Guid orderCueId)
        {
            return ExecuteDeleteOrderCueCmd(new DeleteOrderCue { OrderCueId = orderCueId });
        }

        public CommandResult ExecuteDeleteOrderCueCmd(DeleteOrderCue cmd)
        {
            return Run(db => Found(db.Exec("delete from order_cue where order_cue_id = @p0", cmd.OrderCueId), "备注不存在。"));
        }

        public List<ItemVoidReason> GetAllItemVoidReason()
        {
            return Read(db => db.Query<ItemVoidReason>("select * from item_void_reason order by index_code"));
        }

        public CommandResult ExecuteCreateItemVoidReasonCmd(string reason, string indexCode)
        {
            return Run(db =>
            {
                CheckIndexCode(db, "item_void_reason", Guid.Empty, indexCode);
                db.Exec("insert into item_void_reason values (@p0, @p1, @p2)", Guid.NewGuid(), reason, indexCode);
            });
        }

        public CommandResult ExecuteDeleteItemVoidReasonCmd(Guid itemVoidReasonId)
        {
            return Run(db => Found(db.Exec("delete from item_void_reason where item_void_reason_id = @p0", itemVoidReasonId), "退菜原因不存在。"));
        }

        #endregion
    }
}
