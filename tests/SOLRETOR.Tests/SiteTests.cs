using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Xunit;

namespace SOLRETOR.Tests
{
    /// <summary>
    /// The web application as a browser uses it, at SOLRETOR_SITE_URL (default http://127.0.0.1:8380, as
    /// SOLRETOR.Restaurant.Web/start serves it; .ci/services starts it).
    /// </summary>
    public class SiteTests
    {
        static readonly string Site = Environment.GetEnvironmentVariable("SOLRETOR_SITE_URL") ?? "http://127.0.0.1:8380";
        const string Items = "/SOLRETORRestaurantMVCItemManagement/", Mobi = "/SOLRETORRestaurantMVCFrontDesk/Mobi/";
        /// <summary>
        /// Redirects are not followed, so tests can assert the 302 and its Location. The cookie
        /// container carries the sign-in cookie and the session cart between calls. xUnit builds a
        /// new instance for each test, so each test signs in on its own.
        /// </summary>
        readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Site) };

        /// <summary>
        /// Eight hex characters per call give each run fresh index codes, so reruns against the
        /// same database do not hit the duplicate-code refusal.
        /// </summary>
        static string Code() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        HttpResponseMessage Get(string path) { return client.GetAsync(path).Result; }

        HttpResponseMessage Post(string path, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            // Fields come as name, value pairs; an odd count throws on the missing value.
            for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
        }

        static string Text(HttpResponseMessage response) { return response.Content.ReadAsStringAsync().Result; }

        object Json(string path, params string[] fields) { return new JavaScriptSerializer().DeserializeObject(Text(Post(path, fields))); }

        void SignIn()
        {
            // A good sign-in answers 302; a refused one renders the page again with 200.
            Assert.Equal(HttpStatusCode.Found, Post("/Account/LogOn", "userCode", "admin", "password", "admin", "returnUrl", "").StatusCode);
        }

        /// <summary>Presses the delete button of the row of id on the list page; the GET of the same URL deletes nothing.</summary>
        HttpResponseMessage Delete(string list, string id)
        {
            // Only the posted form deletes, so the GET must answer 404 before the row's form is
            // looked up.
            Assert.Equal(HttpStatusCode.NotFound, Get(Items + list + "/Del/" + id).StatusCode);
            // Without Singleline the dot stops at line ends, so the row's form must sit on one
            // line of the page.
            string form = Regex.Match(Text(Get(Items + list)), "action=\"[^\"]*/" + list + "/Del/" + id + "\".*?</form>").Value;
            Assert.NotEmpty(form);
            return Post(Items + list + "/Del/" + id, "__RequestVerificationToken", Regex.Match(form, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value);
        }

        List<Dictionary<string, object>> List(string path, params string[] fields)
        {
            // A null JSON answer reads as an empty list.
            return ((object[])Json(path, fields) ?? new object[0]).Cast<Dictionary<string, object>>().ToList();
        }

        string Catalogue(string code)
        {
            // Single throws unless exactly one catalogue has the code, which is why codes come
            // from Code().
            return List(Mobi + "GetAllItemCatelog").Single(c => (string)c["IndexCode"] == code)["ItemCatelogId"].ToString();
        }

        /// <summary>Posts an item form with a picture (or, with no file name, an empty file field) to Item/Create or Item/Edit/{id}.</summary>
        HttpResponseMessage PostItem(string path, string fileName, byte[] picture, params string[] fields)
        {
            var form = new MultipartFormDataContent();
            for (int i = 0; i < fields.Length; i += 2) form.Add(new StringContent(fields[i + 1]), fields[i]);
            var file = new ByteArrayContent(picture);
            // The file part is always sent; an empty name with no bytes is how the form posts no
            // picture. Name and file name carry their own quotes, so the header reads name="file".
            file.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"file\"", FileName = "\"" + fileName + "\"" };
            form.Add(file);
            return client.PostAsync(Items + path, form).Result;
        }

        /// <summary>A catalogue with one item (price 10, made when raised), by the item pages; returns the item.</summary>
        Dictionary<string, object> MenuItem(string code)
        {
            Post(Items + "ItemCatelog/Create", "Title", "主食", "IndexCode", code);
            string catalogue = Catalogue(code);
            PostItem("Item/Create", "", new byte[0], "Title", "炒饭", "ItemCatelogId", catalogue, "IndexCode", code, "Price", "10", "Unit", "份",
                "Enabled", "true", "CanOverridePrice", "false");
            // The catalogue is new, so it holds just this item. The order sums below are built on
            // its price of 10.
            return List(Mobi + "GetItemByItemCatelogId", "itemCatelogId", catalogue).Single();
        }

        Dictionary<string, object> FreeRoom()
        {
            // Status 0 is a free room and 1 an opened one, as the tests assert around open and
            // complete. First throws when no room is free.
            return List(Mobi + "GetAllRoomStatus").First(r => (int)r["Status"] == 0);
        }

        Dictionary<string, object> Room(object roomId)
        {
            return (Dictionary<string, object>)Json(Mobi + "GetRoomStatusByRoomId", "roomId", roomId.ToString());
        }

        string Order(Dictionary<string, object> item, string quantity, string prepareType)
        {
            // The price posted here is 99, yet amounts come out at the item's price: 3 units give
            // 3 × 10 = 30 below.
            return Text(Post(Mobi + "ExecuteOrderItemCmd", "itemId", item["ItemId"].ToString(), "transItemType", "0", "quantity", quantity, "price", "99",
                "orderCue", "", "prepareType", prepareType, "userCode", "admin", "orderTerminal", "test", "itemTitle", "炒饭", "unit", "份"));
        }

        List<Dictionary<string, object>> Cart()
        {
            // Unconfirmed lines sit under the empty transaction id, in the session that the cookie
            // container keeps.
            return List(Mobi + "GetTransactionItemNotConfirmedByTransId", "transId", Guid.Empty.ToString());
        }

        [Fact]
        public void SignInRefusesAWrongPasswordAndAnonymousGoesToSignIn()
        {
            var anonymous = Get(Items + "Item");
            Assert.Equal(HttpStatusCode.Found, anonymous.StatusCode);
            Assert.StartsWith("/Account/LogOn?ReturnUrl=", anonymous.Headers.Location.OriginalString);
            Assert.Contains("用户名或密码错误", Text(Post("/Account/LogOn", "userCode", "admin", "password", "nimda")));
            var signedIn = Post("/Account/LogOn", "userCode", "admin", "password", "admin", "returnUrl", Items + "Item");
            Assert.Equal(Items + "Item", signedIn.Headers.Location.OriginalString);
            Assert.Equal(HttpStatusCode.OK, Get(Items + "Item").StatusCode);
            // Once signed in, each report area must render a page with a heading.
            foreach (var area in new[] { "SOLRETORRestaurantWPFDailyStatusReport", "SOLRETORRestaurantWPFMergeTransactionReport", "SOLRETORRestaurantWPFTransactionReport" })
                Assert.Contains("<h2>", Text(Get("/" + area + "/Default")));
        }

        [Fact]
        public void CatalogueCueAndVoidReasonPagesCreateEditAndDelete()
        {
            SignIn();
            string code = Code();
            Assert.Equal(Items + "ItemCatelog", Post(Items + "ItemCatelog/Create", "Title", "汤", "IndexCode", code).Headers.Location.OriginalString);
            Assert.Contains("索引码已存在", Text(Post(Items + "ItemCatelog/Create", "Title", "汤2", "IndexCode", code)));
            string id = Catalogue(code);
            // From Edit/{id} the redirect goes to the list, not to Edit/Index.
            Assert.Equal(Items + "ItemCatelog", Post(Items + "ItemCatelog/Edit/" + id, "ItemCatelogId", id, "Title", "汤类", "IndexCode", code).Headers.Location.OriginalString);
            Assert.Contains("汤类", Text(Get(Items + "ItemCatelog")));
            Assert.Equal(Items + "ItemCatelog", Delete("ItemCatelog", id).Headers.Location.OriginalString);
            Assert.DoesNotContain(code, Text(Get(Items + "ItemCatelog")));

            Post(Items + "OrderCue/Create", "Cue", "加辣", "IndexCode", code);
            // The cue id is read from its row: index code cell, cue cell, then a form whose action
            // ends in a 36-character GUID.
            string cue = Regex.Match(Text(Get(Items + "OrderCue")), code + "</td><td>加辣</td><td><form action=\"[^\"]*/OrderCue/Del/([0-9a-f-]{36})").Groups[1].Value;
            Assert.Equal(Items + "OrderCue", Delete("OrderCue", cue).Headers.Location.OriginalString);
            Assert.DoesNotContain(code, Text(Get(Items + "OrderCue")));

            Post(Items + "ItemVoidReason/Create", "Reason", "太咸", "IndexCode", code);
            // A duplicate void reason is refused with a general error text, not the index code
            // message.
            Assert.Contains("执行结果错误", Text(Post(Items + "ItemVoidReason/Create", "Reason", "太咸", "IndexCode", code)));
            string reason = Regex.Match(Text(Get(Items + "ItemVoidReason")), code + "</td><td>太咸</td><td><form action=\"[^\"]*/ItemVoidReason/Del/([0-9a-f-]{36})").Groups[1].Value;
            Delete("ItemVoidReason", reason);
            Assert.DoesNotContain(code, Text(Get(Items + "ItemVoidReason")));
        }

        [Fact]
        public void ItemPagesKeepPicturesUnderGuidNamesInStorage()
        {
            SignIn();
            string code = Code();
            Post(Items + "ItemCatelog/Create", "Title", "面点", "IndexCode", code);
            string catalogue = Catalogue(code);
            var fields = new[] { "Title", "小笼包", "ItemCatelogId", catalogue, "IndexCode", code, "Price", "18", "Unit", "笼", "Enabled", "true", "CanOverridePrice", "false" };
            Assert.Equal(Items + "Item", PostItem("Item/Create", "bun.png", new byte[10], fields).Headers.Location.OriginalString);
            // A refused create writes no picture into the site's storage folder.
            string storage = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../SOLRETOR.Restaurant.Web/AppRes/SOLRETORRestaurant");
            // The storage path assumes the test output folder sits four levels below the folder
            // holding SOLRETOR.Restaurant.Web, and that the site runs from that folder on this
            // machine.
            int stored = Directory.GetFiles(storage).Length;
            // Same fields and same index code, so the create is refused, and the three-byte file
            // must not land in storage.
            Assert.Contains("索引码已存在", Text(PostItem("Item/Create", "bun.png", new byte[3], fields)));
            Assert.Equal(stored, Directory.GetFiles(storage).Length);
            var item = List(Mobi + "GetItemByItemCatelogId", "itemCatelogId", catalogue).Single();
            Assert.Equal("XLB", item["ShortCut"]);
            // ImgFileName is relative to the site pages, as
            // "../../appres/SOLRETORRestaurant/<guid>.png". The capture is empty unless the stored
            // name is a GUID with the uploaded extension.
            string picture = Regex.Match((string)item["ImgFileName"], "^../../appres/SOLRETORRestaurant/([0-9a-f-]{36}\\.png)$").Groups[1].Value;
            // 10 bytes is the size of the first upload, so the file served is the one just
            // created.
            Assert.Equal(10, Get("/appres/SOLRETORRestaurant/" + picture).Content.ReadAsByteArrayAsync().Result.Length);

            // Edit without a picture keeps it; a stored name outside the storage folder gets a new name.
            string id = item["ItemId"].ToString();
            // ImgFileName is appended last; the overwrite further down relies on that position.
            var edit = fields.Concat(new[] { "ItemId", id, "ImgFileName", picture }).ToArray();
            Assert.Equal(Items + "Item", PostItem("Item/Edit/" + id, "", new byte[0], edit).Headers.Location.OriginalString);
            Assert.Equal(10, Get("/appres/SOLRETORRestaurant/" + picture).Content.ReadAsByteArrayAsync().Result.Length);
            // An edit refused for another item's index code keeps the picture as it was.
            string other = Code();
            MenuItem(other);
            // Swapping in the other item's index code gets the edit refused; the seven-byte upload
            // must not replace the picture.
            Assert.Contains("索引码已存在", Text(PostItem("Item/Edit/" + id, "new.png", new byte[7], edit.Select(f => f == code ? other : f).ToArray())));
            Assert.Equal(10, Get("/appres/SOLRETORRestaurant/" + picture).Content.ReadAsByteArrayAsync().Result.Length);
            edit[edit.Length - 1] = "../../Web.config";
            PostItem("Item/Edit/" + id, "new.jpg", new byte[5], edit);
            string renamed = List(Mobi + "GetItemByItemCatelogId", "itemCatelogId", catalogue).Single()["ImgFileName"].ToString();
            Assert.Matches("^../../appres/SOLRETORRestaurant/[0-9a-f-]{36}\\.jpg$", renamed);
            // Substring(5) drops "../.." and leaves "/appres/SOLRETORRestaurant/<guid>.jpg"; 5
            // bytes is the new upload.
            Assert.Equal(5, Get(renamed.Substring(5)).Content.ReadAsByteArrayAsync().Result.Length);

            Assert.Equal(Items + "Item", Delete("Item", id).Headers.Location.OriginalString);
            Assert.Empty(List(Mobi + "GetItemByItemCatelogId", "itemCatelogId", catalogue));
        }

        [Fact]
        public void FrontDeskOrdersIntoAnOpenedRoomAndWorksOnTheBill()
        {
            SignIn();
            var item = MenuItem(Code());
            // An item made with no picture reports this default image name.
            Assert.Equal("../Images/null-item.jpg", item["ImgFileName"]);
            var room = FreeRoom()["RoomId"].ToString();
            // An empty reply body means the command succeeded; a refused command answers with its
            // reason text.
            Assert.Equal("", Text(Post(Mobi + "ExecuteOpenRoomCmd", "roomId", room, "userCode", "admin", "customerName", "王", "customerCount", "2", "customerPhone", "",
                "customerCompany", "", "roomFeePlanId", Guid.Empty.ToString(), "roomFeeType", "0", "remark", "", "manualNumber", "")));
            var trans = Room(room)["TransactionId"].ToString();
            Assert.Equal(1, Room(room)["Status"]);

            Order(item, "3", "0");
            Order(item, "1", "1");
            // Confirm moves the cart onto the room's bill: 3 units prepared at once and 1 held.
            Assert.Equal("", Text(Post(Mobi + "ExecuteConfirmOrderCmd", "roomId", room, "password", "admin")));
            var lines = (object[])((Dictionary<string, object>)Json(Mobi + "GetReceipt", "transId", trans))["TransactionItems"];
            var atOnce = lines.Cast<Dictionary<string, object>>().Single(l => (int)l["PrepareType"] == 0);
            var held = lines.Cast<Dictionary<string, object>>().Single(l => (int)l["PrepareType"] == 1);
            // Amount uses the item price, not the posted 99: 3 × 10 = 30.
            Assert.Equal(30m, Convert.ToDecimal(atOnce["Amount"]));

            string[] args(object line) => new[] { "transactionId", trans, "transactionItemId", line.ToString(), "userCode", "admin" };
            Assert.Equal("", Text(Post(Mobi + "ExecuteRaiseTransactionItemCmd", args(held["TransactionItemId"]))));
            Assert.Equal("", Text(Post(Mobi + "ExecuteHastenOrderCmd", args(atOnce["TransactionItemId"]))));
            // Voiding one unit adds a line of type 2 that carries the reason.
            Assert.Equal("", Text(Post(Mobi + "ExecuteVoidTransactionItemCmd", "transactionId", trans, "itemId", item["ItemId"].ToString(), "quantity", "1",
                "voidReason", "不要了", "userCode", "admin")));
            var receipt = (Dictionary<string, object>)Json(Mobi + "GetReceipt", "transId", trans);
            Assert.Equal(30m, Convert.ToDecimal(((Dictionary<string, object>)receipt["Transaction"])["TotalAmount"]));
            Assert.Contains(((object[])receipt["TransactionItems"]).Cast<Dictionary<string, object>>(), l => (string)l["VoidReason"] == "不要了" && (int)l["TransItemType"] == 2);

            Assert.Equal("", Text(Post(Mobi + "ExecuteCompleteTransactionCmd", "transactionId", trans, "userCode", "admin")));
            // Completing the bill frees the room again.
            Assert.Equal(0, Room(room)["Status"]);
        }

        [Fact]
        public void SessionCartAndConfirmOrderRules()
        {
            SignIn();
            var item = MenuItem(Code());
            var room = FreeRoom()["RoomId"].ToString();
            // Confirming with an empty cart is refused.
            Assert.Contains("点菜单为空", Text(Post(Mobi + "ExecuteConfirmOrderCmd", "roomId", room, "password", "admin")));
            Order(item, "1", "0");
            Order(item, "2", "0");
            // The same item ordered twice gives two cart lines; quantities are not merged.
            Assert.Equal(2, Cart().Count);
            Post(Mobi + "ExecuteRemoveItemCmd", "transactionItemId", Cart()[0]["TransactionItemId"].ToString());
            Assert.Equal(2m, Convert.ToDecimal(Cart().Single()["Quantity"]));

            // A wrong password is refused and leaves both the cart and the room as they were.
            Assert.Contains("密码错误", Text(Post(Mobi + "ExecuteConfirmOrderCmd", "roomId", room, "password", "wrong")));
            Assert.Single(Cart());
            Assert.Equal(0, Room(room)["Status"]);
            // A free room is opened by the confirm, and the cart is emptied.
            Assert.Equal("", Text(Post(Mobi + "ExecuteConfirmOrderCmd", "roomId", room, "password", "ADMIN")));
            // The confirm passed with "ADMIN" where sign-in used "admin", so its password check
            // ignores case.
            Assert.Empty(Cart());
            var status = Room(room);
            Assert.Equal(1, status["Status"]);
            // The remaining 2 units at 10 give the room's total of 20.
            Assert.Equal(20m, Convert.ToDecimal(status["ExtTransTotalAmount"]));
            // Completing the bill frees the room for a later FreeRoom.
            Post(Mobi + "ExecuteCompleteTransactionCmd", "transactionId", status["TransactionId"].ToString(), "userCode", "admin");
        }
    }
}
