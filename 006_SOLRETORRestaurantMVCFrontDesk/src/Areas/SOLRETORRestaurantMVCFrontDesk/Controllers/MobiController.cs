/*
 * Serves the front-desk page's JSON and command calls, passing most of them straight to a domain
 * service built fresh per call by DoaminServiceAgencyFactory. Queries return the service result as
 * JSON with GET allowed, and most commands return only the service's message text. Dishes picked
 * before an order is placed are not sent at once: ExecuteOrderItemCmd and ExecuteRemoveItemCmd
 * edit a list kept in session, and GetTransactionItemNotConfirmedByTransId reads it back when
 * given an empty transaction id. ExecuteConfirmOrderCmd then checks the password against the
 * session's PW value, opens the room if needed, sends each drafted item, confirms the order and
 * clears the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using SOLRETOR.Restaurant.ReadModel.Entities;

using SOLRETOR.Restaurant.DomainService.Interface;

namespace SOLRETOR.Restaurant.MVC.FrontDesk.Areas.SOLRETORRestaurantMVCFrontDesk.Controllers
{
    [Authorize]
    public class MobiController : System.Web.Mvc.Controller
    {
        /// <summary>
        /// Session key for the draft order, a List of TransactionItem shared by the add, remove,
        /// read and confirm methods; it is null before the first item is added and after a
        /// successful confirm.
        /// </summary>
        const string Session_CustomOrderItems = "Session_CustomOrderItems";
        public ActionResult Index()
        {

            return View();
        }




        #region 查询


        /// <summary>
        /// Compares the given token with the session's PW value ignoring case and answers with the
        /// strings "true" or "false"; a blank or whitespace session value yields "false".
        /// </summary>
        public string ValidateToken(string token)
        {
            var sesToken = Session["PW"].ToString();
            if (!String.IsNullOrWhiteSpace(sesToken) && String.Compare(sesToken, token, true) == 0)
            {
                return "true";
            }
            return "false";
        }
        

        public JsonResult GetAllRoomStatus()
        {
            var dsAgency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            var result = dsAgency.GetAllRoomStatus();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetRoomStatusByRoomId(Guid roomId)
        {
            var dsAgency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            var result = dsAgency.GetRoomStatusByRoomId(roomId);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetReceipt(Guid transId)
        {
            var dsAgency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            var result = dsAgency.GetReceipt(transId);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllItemCatelog()
        {
            var dsAgency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            var result = dsAgency.GetAllItemCatelog();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllOrderCue()
        {
            var dsAgency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            var result = dsAgency.GetAllOrderCue();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetItemByItemCatelogId(Guid itemCatelogId)
        {
            var dsAgency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            var result = dsAgency.GetItemByItemCatelogId(itemCatelogId);

            // Rewrites each item's image name before serializing: a blank name becomes the
            // placeholder "../Images/null-item.jpg", while "a.jpg" becomes
            // "../../appres/SOLRETORRestaurant/a.jpg".
            foreach (var item in result)
            {
                item.ImgFileName = String.IsNullOrWhiteSpace(item.ImgFileName) ? "../Images/null-item.jpg" : @"../../appres/SOLRETORRestaurant/" + item.ImgFileName;

            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetTransactionItemNotConfirmedByTransId(Guid transId)
        {

            // An empty transaction id stands for a room with no transaction yet, so the unsent
            // draft in session is returned instead of asking the service; with no draft the action
            // returns null rather than a JSON value.
            if (transId == Guid.Empty)
            {
                var result = (List<TransactionItem>)Session[Session_CustomOrderItems];
                if (result != null)
                {
                    return Json(result, JsonRequestBehavior.AllowGet);

                }
                else
                {
                    return null;
                }
            }
            else
            {
                var dsAgency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                var result = dsAgency.GetTransactionItemNotConfirmedByTransId(transId);
                return Json(result, JsonRequestBehavior.AllowGet);

            }
        }


        #endregion


        #region 提交命令

        /// <summary>
        /// Forwards the opening details unchanged and returns only the command's message whether or
        /// not it succeeded, so the caller has to read the text to tell the outcome.
        /// </summary>
        public string ExecuteOpenRoomCmd(Guid roomId, string userCode, string customerName, int customerCount, string customerPhone, string customerCompany, Guid roomFeePlanId, int roomFeeType, string remark, string manualNumber)
        {

            var agency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            var cmdResult = agency.ExecuteOpenRoomCmd(roomId, userCode, customerName, customerCount, customerPhone, customerCompany, roomFeePlanId, roomFeeType, remark, manualNumber);
            return cmdResult.Message;
        }

        /// <summary>
        /// 返回空表示成功，否则返回报错信息。
        /// </summary>
        public string ExecuteConfirmOrderCmd(Guid roomId, string password)
        {
            try
            {
                if (ValidateToken(password) != "true")
                {
                    return "落单失败，密码错误，请输入当前登录用户密码。";
                }
                var transItems = (List<TransactionItem>)Session[Session_CustomOrderItems];
                if (transItems == null || transItems.Count == 0)
                {
                    return "落单失败，点菜单为空时无法落单，请点菜后再落单。";
                }
                var agency = DoaminServiceAgencyFactory.GetDomainServiceAgency();

                var roomStatus = agency.GetRoomStatusByRoomId(roomId);
                // Status 0 is handled by opening the room first, under the signed-in user's name
                // with one guest, an empty fee plan and blank details; the status is then read
                // again to pick up the transaction id.
                if (roomStatus.Status == 0)
                {
                    var cmdRes = agency.ExecuteOpenRoomCmd(roomId, User.Identity.Name, "", 1, "", "", Guid.Empty, 0, "", "");
                    if (!cmdRes.IsSuccess)
                    {
                        throw new Exception(cmdRes.Message);
                    }
                    roomStatus = agency.GetRoomStatusByRoomId(roomId);
                }
                // Without a transaction id the items would have nothing to attach to, so the order
                // stops here before any item is sent.
                if (roomStatus.TransactionId.GetValueOrDefault() == Guid.Empty)
                {
                    return "落单失败，房台状态错误，请重试。";
                }




                //提交落单
                foreach (var item in transItems)
                {
                    // Sends each drafted item to the transaction in list order, with null fields
                    // falling back to defaults such as 0 or Guid.Empty; the first failure throws,
                    // and nothing here undoes the items already sent.
                    var cmdRes = agency.ExecuteOrderItemCmd(item.ItemId.GetValueOrDefault(), roomStatus.TransactionId.GetValueOrDefault(), item.TransactionItemId, item.TransItemType.GetValueOrDefault(), item.Quantity.GetValueOrDefault(), item.Price.GetValueOrDefault(),
                        item.OrderCue, item.PrepareType.GetValueOrDefault(), item.OrderUserCode, item.OrderTerminal, item.OrderTime);
                    if (!cmdRes.IsSuccess)
                    {
                        throw new Exception(cmdRes.Message);
                    }
                }


                var result = agency.ExecuteConfirmOrderCmd(roomStatus.TransactionId.GetValueOrDefault());
                if (!result.IsSuccess)
                {
                    throw new Exception(result.Message);
                }
                // The draft is cleared only after the confirm succeeds; any earlier failure
                // returns its message from the catch with the session list left as it was.
                Session[Session_CustomOrderItems] = null;
                
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }



        /// <summary>
        /// Only adds to the session draft, and nothing reaches the domain service until
        /// ExecuteConfirmOrderCmd. The list is created and stored on first use, and a missing
        /// transactionItemId gets a new Guid so ExecuteRemoveItemCmd can later find this entry.
        /// Always returns an empty string.
        /// </summary>
        public string ExecuteOrderItemCmd(Guid itemId,Guid? transactionItemId, int transItemType, decimal quantity, decimal price, string orderCue, int prepareType, string userCode, string orderTerminal, DateTime? orderTime,string itemTitle,string unit)
        {
            var transItems = (List<TransactionItem>)Session[Session_CustomOrderItems];
            if (transItems == null)
            {
                transItems = new List<TransactionItem>();
                Session.Add(Session_CustomOrderItems, transItems);
            }

            var transactionItem = new TransactionItem()
            {
                ItemId = itemId,
                ItemTitle=itemTitle,
                Unit=unit,
                TransactionItemId = transactionItemId.GetValueOrDefault(Guid.NewGuid()),
                TransItemType = transItemType,
                Quantity = quantity,
                Price=price,
                OrderCue = orderCue,
                PrepareType = prepareType,
                OrderUserCode = userCode,
                OrderTerminal = orderTerminal,
                OrderTime = orderTime,
                            
            };
            transItems.Add(transactionItem);
            Session[Session_CustomOrderItems] = transItems;
            return "";
        }

        /// <summary>
        /// Removes the first draft entry with the given id; a missing list or unknown id changes
        /// nothing, and the result is an empty string either way.
        /// </summary>
        public string ExecuteRemoveItemCmd(Guid transactionItemId)
        {
            var transItems = (List<TransactionItem>)Session[Session_CustomOrderItems];
            if (transItems != null)
            {
                var transItem = transItems.FirstOrDefault(p => p.TransactionItemId == transactionItemId);
                if (transItem!=null)
                {
                    transItems.Remove(transItem);
                    Session[Session_CustomOrderItems] = transItems;
                }
            }
            return "";
        }

        /// <summary>
        /// Like the other forwarding commands below, returns the service's message text without
        /// checking IsSuccess.
        /// </summary>
        public string ExecuteVoidTransactionItemCmd(Guid transactionId, Guid itemId, decimal quantity, string voidReason, string userCode)
        {
            var agency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            var cmdResult = agency.ExecuteVoidTransactionItemCmd(transactionId, itemId, quantity, voidReason, userCode);
            return cmdResult.Message;
        }
        public string ExecuteRaiseTransactionItemCmd(Guid transactionId, Guid transactionItemId, string userCode)
        {
            var agency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            var cmdResult = agency.ExecuteRaiseTransactionItemCmd(transactionId, transactionItemId, userCode);
            return cmdResult.Message;
        }

        public string ExecuteHastenOrderCmd(Guid transactionId, Guid transactionItemId, string userCode)
        {
            var agency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            var cmdResult = agency.ExecuteHastenOrderCmd(transactionId, transactionItemId, userCode);
            return cmdResult.Message;
        }



        public string ExecuteCompleteTransactionCmd(Guid transactionId, string userCode)
        {
            var agency = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            var cmdResult = agency.ExecuteCompleteTransactionCmd(transactionId, userCode);
            return cmdResult.Message;
        }




        #endregion


    }
}
