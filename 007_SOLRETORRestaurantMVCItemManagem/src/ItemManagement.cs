/*
 * An MVC portable area for managing restaurant menu items, item catalogs, order cues and item void
 * reasons through a shared domain service. Every controller action gets a fresh service from
 * DoaminServiceAgencyFactory, makes one or more query or command calls, and passes the service to
 * CloseService. Listing actions hand the returned list to a view. Create, Edit and Del actions run
 * domain commands and redirect to Index when the result reports IsSuccess; otherwise they add
 * model errors. ItemController also stores an uploaded image under the area's AppRes folder and
 * sends its generated file name with the item command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.DomainService;
using System.Web.Mvc;
using System.Web;
using System.IO;
using SOLRETOR.Restaurant.Utility;
using SOLRETOR.Restaurant.ReadModel.Entities;

namespace SOLRETOR.Restaurant.MVC.ItemManagement
{ 
    /// <summary>
    /// Central place where controllers obtain and release the domain service, so the concrete
    /// service type is chosen in one spot.
    /// </summary>
    public class DoaminServiceAgencyFactory
    {
        /// <summary>
        /// Returns a new SOLRETORRestaurantDomainServiceWeb on each call, typed as the interface;
        /// no instance is cached or shared between requests.
        /// </summary>
        public static IRSTRestaurantDomainService GetDomainServiceAgency()
        {
            return new SOLRETORRestaurantDomainServiceWeb();
        }

        /// <summary>
        /// Assigning null here changes only this method's copy of the reference; the caller's own
        /// variable is not altered.
        /// </summary>
        public static void CloseService(IRSTRestaurantDomainService service)
        {
            service = null;
        }
    }

}

namespace SOLRETOR.Restaurant.MVC.ItemManagement.Areas.SOLRETORRestaurantMVCItemManagement.Controllers
{
    /// <summary>
    /// The class-level Authorize attribute applies to every action, so unauthenticated requests
    /// never reach these actions.
    /// </summary>
    [Authorize]
    public class DefaultController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

    }

    /// <summary>
    /// Lists, creates and deletes order cues, each identified by a cue value and an index code.
    /// </summary>
    [Authorize]
    public class OrderCueController : Controller
    {
        public ActionResult Index()
        {
            IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            List<OrderCue> orderCues = service.GetAllOrderCue();
            DoaminServiceAgencyFactory.CloseService(service);
            return View(orderCues);
        }

        [HttpGet]
        public ActionResult Create()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Create(OrderCue model)
        {

            // When binding or validation fails, the try block is skipped and the posted model is
            // shown again with its validation messages.
            if (ModelState.IsValid)
            {
                try
                {
                    IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                    // Only Cue and IndexCode are passed to the command; other posted properties of
                    // the model are not used.
                    var cmdResult = service.ExecuteCreateOrderCueCmd(model.Cue, model.IndexCode);
                    DoaminServiceAgencyFactory.CloseService(service);
                    if (cmdResult.IsSuccess)
                    {
                        return RedirectToAction("Index");
                    }
                    else
                    {
                        // The empty key makes this a model-level error, so it shows in the
                        // validation summary rather than next to a field.
                        ModelState.AddModelError("", "执行结果错误.");
                    }
                }catch(Exception)
                {
                    ModelState.AddModelError("", "操作执行失败.");
                }
            }
            return View(model);
        }
         

        /// <summary>
        /// Delete accepts POST only and requires a valid anti-forgery token, so a plain link or GET
        /// cannot trigger it.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Del(string id)
        {
            try
            {
                IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                // Guid.Parse throws a FormatException for a malformed or empty id and
                // ArgumentNullException for null; the catch below handles either one.
                var cmdResult = service.ExecuteDeleteOrderCueCmd(Guid.Parse(id));
                DoaminServiceAgencyFactory.CloseService(service);
                if (!cmdResult.IsSuccess){
                        ModelState.AddModelError("", "执行结果错误.");
                    }
            }
            catch (Exception)
            {
                ModelState.AddModelError("", "操作执行失败."); 
            }
            // Every path ends in a redirect to Index, whether or not the command succeeded.
            return RedirectToAction("Index");
        }

       
    }

    /// <summary>
    /// Manages menu items, including the dropdown of catalogs and an optional image upload per
    /// item.
    /// </summary>
    [Authorize]
    public class ItemController : Controller
    {
        /// <summary>
        /// Resolved per request through Server.MapPath, so it yields the physical folder that the
        /// app-relative path maps to on the current server.
        /// </summary>
        string StorageRoot
        {
            get
            {
                return Server.MapPath("~/AppRes/SOLRETORRestaurant"); 
            }
        }

        /// <summary>
        /// Resolves fileName against the storage root and checks that it stays inside it. Example
        /// with root C:\site\AppRes\SOLRETORRestaurant: "a.png" resolves to
        /// ...\SOLRETORRestaurant\a.png and passes. "..\web.config" resolves outside the root and
        /// fails. An empty name resolves to the root itself and fails the length check.
        /// </summary>
        bool IsInStorageRoot(string fileName)
        {
            // Trimming and then re-adding one separator normalises the root to exactly one
            // trailing separator, so a sibling folder like SOLRETORRestaurantX cannot pass the
            // prefix test.
            string root = Path.GetFullPath(StorageRoot).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // If fileName is rooted, Path.Combine returns it unchanged, and GetFullPath collapses
            // any ".." segments, so the prefix check below sees the final location.
            string path = Path.GetFullPath(Path.Combine(root, fileName));
            // The comparison ignores case, and the length test rejects a path that is exactly the
            // root folder.
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase) && path.Length > root.Length;
        }

        public ActionResult Index()
        {
            IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            List<Item> items = service.GetAllItem();
            DoaminServiceAgencyFactory.CloseService(service);
            return View(items);
        }

        [HttpGet]
        public ActionResult Create()
        {
            // Fills ViewBag.ItemCatelog before rendering because the create form needs the catalog
            // dropdown.
            GetItemCatelog();
            return View();
        }

        /// <summary>
        /// Turns every catalog into a SelectListItem, with the id string as value and the Title as
        /// text. ViewBag lasts for one request only, so every action that renders the item form
        /// calls this method again.
        /// </summary>
        void GetItemCatelog()
        {
            IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            List<ItemCatelog> itemCatelogs = service.GetAllItemCatelog();
            ViewBag.ItemCatelog = itemCatelogs.Select(c => new SelectListItem { Value = c.ItemCatelogId.ToString(), Text = c.Title });
            DoaminServiceAgencyFactory.CloseService(service);
        }

        [HttpPost]
        public ActionResult Create(Item model)
        {
            if (ModelState.IsValid)
            {
                try{
                    // Clears any posted image name, so a new item only gets a file name from an
                    // upload made in this request.
                    model.ImgFileName = "";
                IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                bool canExecute = true;
                // Create passes Guid.Empty as the item id, while Edit passes the edited item's id,
                // to this index-code check.
                if (service.ItemIndexCodeExist(Guid.Empty, model.IndexCode))
                {
                    canExecute = false;
                    ModelState.AddModelError("", "索引码已存在");
                }

                if (canExecute)
                {
                    // Only the first posted file is considered, and a zero-length part such as an
                    // empty file input is treated as no upload.
                    if (HttpContext.Request.Files.Count > 0 && HttpContext.Request.Files[0].ContentLength > 0)
                    {
                        HttpPostedFileBase file = HttpContext.Request.Files[0];
                        // The stored name is a new GUID plus the client file's extension, so
                        // "Photo.JPG" becomes "<guid>.JPG" and the client's file name never
                        // becomes part of the path.
                        string fileName = Guid.NewGuid() + Path.GetExtension(file.FileName);
                        string path = Path.Combine(StorageRoot, fileName);
                        file.SaveAs(path);
                        model.ImgFileName = fileName;
                    }
                    // ShortCut is recomputed from Title on every save, so any ShortCut value
                    // posted with the form is replaced.
                    model.ShortCut = ConvertToPinYin.Convert(model.Title);
                    // CostPrice and Price are nullable on the model and are sent as 0 when left
                    // empty.
                    var cmdResult = service.ExecuteCreateItemCmd(
                        model.Title,
                        model.ItemCatelogId,
                        model.Enabled,
                        model.CostPrice ?? 0,
                        model.Price ?? 0,
                        model.Unit,
                        model.ProduceDepartment,
                        model.CanOverridePrice,
                        model.IndexCode,
                        model.ShortCut,
                        model.ImgFileName);
                    DoaminServiceAgencyFactory.CloseService(service);
                    if (cmdResult.IsSuccess)
                    {
                        return RedirectToAction("Index");
                    }
                    else
                    {
                        // The text of the exception in the command result is appended to the error
                        // shown to the user.
                        ModelState.AddModelError("", "执行结果错误." + cmdResult.Exception.Message);
                    }
                }
                 
                }catch(Exception exp){
                    ModelState.AddModelError("", "操作执行失败." + exp.Message);
                }
            }
            // Reloads the dropdown before redisplaying the form after validation failure, a
            // duplicate index code or a failed command.
            GetItemCatelog();
            return View(model);
        }

        /// <summary>
        /// Same delete flow as the other controllers, but error messages include the exception
        /// text.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Del(string id)
        {
            try
            {
                IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                var cmdResult = service.ExecuteDeleteItemCmd(Guid.Parse(id));
                DoaminServiceAgencyFactory.CloseService(service);
                if (!cmdResult.IsSuccess){
                    ModelState.AddModelError("", "执行结果错误." + cmdResult.Exception.Message);
                }
            }
            catch (Exception exp)
            {
                ModelState.AddModelError("", "操作执行失败." + exp.Message); 
            }
            return RedirectToAction("Index");
        }

         [HttpGet]
         public ActionResult Edit(string id)
         {
             try
             {
                 IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                 // Loads the item, then the catalog list for the dropdown, before rendering the
                 // edit view.
                 var item = service.GetItemById(Guid.Parse(id));
                 DoaminServiceAgencyFactory.CloseService(service);
                 GetItemCatelog();
                 return View(item);
             }
             catch (Exception exp)
             {
                 ModelState.AddModelError("", "操作执行失败." + exp.Message);
                 // Any failure, including a malformed id, sends the user back to the list.
                 return RedirectToAction("Index");
             }
         }

         [HttpPost]
         public ActionResult Edit(Item model)
         {
             if (ModelState.IsValid)
             {
                 try
                 {
                     IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();

                     bool canExecute = true;
                     // Passes the item's own id, unlike Create, which passes Guid.Empty.
                     if (service.ItemIndexCodeExist(model.ItemId, model.IndexCode))
                     {
                         canExecute = false;
                         ModelState.AddModelError("", "索引码已存在");
                     }

                     if (canExecute)
                     {
                         if (HttpContext.Request.Files.Count > 0 && HttpContext.Request.Files[0].ContentLength > 0)
                         {
                             HttpPostedFileBase file = HttpContext.Request.Files[0];
                             // Reuses the current image name when it is set and resolves inside
                             // the storage root, so the upload overwrites that file. Otherwise a
                             // fresh GUID name is generated. When the name is reused, the old
                             // extension is kept even if the new upload has a different one.
                             if (String.IsNullOrEmpty(model.ImgFileName) || !IsInStorageRoot(model.ImgFileName))
                             model.ImgFileName = Guid.NewGuid() + Path.GetExtension(file.FileName);
                             string path = Path.Combine(StorageRoot, model.ImgFileName);
                             file.SaveAs(path);
                         }
                         // ShortCut is regenerated from the possibly edited Title before the
                         // update command is sent.
                         model.ShortCut = ConvertToPinYin.Convert(model.Title);
                         // If no file was uploaded, ImgFileName keeps whatever value the form
                         // posted and is sent to the update unchanged.
                         var cmdResult = service.ExecuteUpdateItemCmd(
                             model.ItemId,
                             model.Title,
                             model.ItemCatelogId,
                             model.Enabled,
                             model.CostPrice ?? 0,
                             model.Price ?? 0,
                             model.Unit,
                             model.ProduceDepartment,
                             model.CanOverridePrice,
                             model.IndexCode,
                             model.ShortCut,
                             model.ImgFileName);
                         DoaminServiceAgencyFactory.CloseService(service);
                         if (cmdResult.IsSuccess)
                         {
                             return RedirectToAction("Index");
                         }
                         else
                         {
                             ModelState.AddModelError("", "执行结果错误." + cmdResult.Exception.Message);
                         }
                     }

                 }
                 catch (Exception exp)
                 {
                     ModelState.AddModelError("", "操作执行失败." + exp.Message);
                 }
             }
             GetItemCatelog();
             return View(model);
         }

    }





}


namespace SOLRETOR.Restaurant.MVC.ItemManagement.Areas.SOLRETORRestaurantMVCItemManagement.Models
{
   /// <summary>
   /// View model that pairs one Item with a list of catalogs.
   /// </summary>
   public class ItemModel
    {
       public List<ItemCatelog> ItemCateLogs { get; set; }

       public Item Item { get; set; }
    }

}

namespace SOLRETOR.Restaurant.MVC.ItemManagement.Areas.SOLRETORRestaurantMVCItemManagement
{
   using System.Web.Mvc;
using MvcContrib.PortableAreas;

/// <summary>
/// Registers this assembly as a MvcContrib portable area; AreaName must match the area segment used
/// in routes and in this namespace.
/// </summary>
public class AreaReg : PortableAreaRegistration
{
    public override string AreaName
    {
        get { return "SOLRETORRestaurantMVCItemManagement"; }
    }

    /// <summary>
    /// Adds no routes or bus handlers of its own; all registration is done by the base
    /// PortableAreaRegistration.
    /// </summary>
    public override void RegisterArea(AreaRegistrationContext context, IApplicationBus applicationBus)
    {
        base.RegisterArea(context, applicationBus);
    }

}

}



namespace SOLRETOR.Restaurant.MVC.ItemManagement.Areas.SOLRETORRestaurantMVCItemManagement.Controllers
{
   
    /// <summary>
    /// Lists, creates and deletes the reasons that can be recorded when an item is voided; the flow
    /// matches OrderCueController.
    /// </summary>
    [Authorize]
    public class ItemVoidReasonController : Controller
    {
        public ActionResult Index()
        {
            IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            List<ItemVoidReason> itemVoidReasons = service.GetAllItemVoidReason();
            DoaminServiceAgencyFactory.CloseService(service);
            return View(itemVoidReasons);
        }

        [HttpGet]
        public ActionResult Create()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Create(ItemVoidReason model)
        {

            if (ModelState.IsValid)
            {
                try
                {
                    IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                    // Only Reason and IndexCode are sent to the command.
                    var cmdResult = service.ExecuteCreateItemVoidReasonCmd(model.Reason, model.IndexCode);
                    DoaminServiceAgencyFactory.CloseService(service);
                    if (cmdResult.IsSuccess)
                    {
                        return RedirectToAction("Index");
                    }
                    else
                    {
                        ModelState.AddModelError("", "执行结果错误.");
                    }
                }catch(Exception)
                {
                    ModelState.AddModelError("", "操作执行失败.");
                }
            }
            return View(model);
        }
         

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Del(string id)
        {
            try
            {
                IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                // A malformed id makes Guid.Parse throw, and the catch handles it; the action
                // still redirects to Index.
                var cmdResult = service.ExecuteDeleteItemVoidReasonCmd(Guid.Parse(id));
                DoaminServiceAgencyFactory.CloseService(service);
                if (!cmdResult.IsSuccess){
                        ModelState.AddModelError("", "执行结果错误.");
                    }
            }
            catch (Exception)
            {
                ModelState.AddModelError("", "操作执行失败."); 
            }
            return RedirectToAction("Index");
        }

       
    }
}




namespace SOLRETOR.Restaurant.MVC.ItemManagement.Areas.SOLRETORRestaurantMVCItemManagement.Controllers
{

    /// <summary>
    /// CRUD for item catalogs, which ItemController uses to fill its catalog dropdown.
    /// </summary>
    [Authorize]
    public class ItemCatelogController : Controller
    {
        public ActionResult Index()
        {
            IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            List<ItemCatelog> itemCatelogs = service.GetAllItemCatelog();
            DoaminServiceAgencyFactory.CloseService(service);
            return View(itemCatelogs);
        }

        [HttpGet]
        public ActionResult Create()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Create(ItemCatelog model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                    bool canExecute = true;
                    // Create checks the index code with Guid.Empty as the catalog id; when the
                    // code exists, the command is skipped and the form is shown again with an
                    // error.
                    if (service.ItemCatelogIndexCodeExist(Guid.Empty, model.IndexCode))
                    {
                        canExecute = false;
                        ModelState.AddModelError("", "索引码已存在");
                    }

                    if (canExecute)
                    {
                        // Only Title and IndexCode are sent; the catalog id comes from the
                        // command, not from the form.
                        var cmdResult = service.ExecuteCreateItemCatelogCmd(model.Title, model.IndexCode);
                        DoaminServiceAgencyFactory.CloseService(service);
                        if (cmdResult.IsSuccess)
                        {
                            return RedirectToAction("Index");
                        }
                        else
                        {
                            ModelState.AddModelError("", "执行结果错误.");
                        }
                    }
                }
                catch (Exception)
                {
                    ModelState.AddModelError("", "操作执行失败.");
                }
            }
            return View(model);
        }


        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Del(string id)
        {
            try
            {
                IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                // Goes through the same domain command path as the other deletes; the action
                // always returns to Index.
                var cmdResult = service.ExecuteDeleteItemCatelogCmd(Guid.Parse(id));
                DoaminServiceAgencyFactory.CloseService(service);
                if (!cmdResult.IsSuccess)
                {
                    ModelState.AddModelError("", "执行结果错误.");
                }
            }
            catch (Exception)
            {
                ModelState.AddModelError("", "操作执行失败.");
            }
            return RedirectToAction("Index");
        }

        [HttpGet]
        public ActionResult Edit(string id)
        {
            try
            {
                IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                // Loads the catalog for the edit form; a malformed id throws and is handled by the
                // catch, which redirects to the list.
                var model = service.GetItemCatelogById(Guid.Parse(id));
                DoaminServiceAgencyFactory.CloseService(service);
                return View(model);
            }
            catch (Exception)
            {
                ModelState.AddModelError("", "操作执行失败.");
                return RedirectToAction("Index");
            }
        }

        [HttpPost]
        public ActionResult Edit(ItemCatelog model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                    bool canExecute = true;
                    // Passes the edited catalog's own id to the index-code check, where Create
                    // passes Guid.Empty.
                    if (service.ItemCatelogIndexCodeExist(model.ItemCatelogId, model.IndexCode))
                    {
                        canExecute = false;
                        ModelState.AddModelError("", "索引码已存在");
                    }

                    if (canExecute)
                    {
                        // Sends the id, title and index code to the update command; a failed
                        // result falls through to the form with an error.
                        var cmdResult = service.ExecuteUpdateItemCatelogCmd(
                            model.ItemCatelogId,
                            model.Title,
                            model.IndexCode);
                        DoaminServiceAgencyFactory.CloseService(service);
                        if (cmdResult.IsSuccess)
                        {
                            return RedirectToAction("Index");
                        }
                        else
                        {
                            ModelState.AddModelError("", "执行结果错误.");
                        }
                    }

                }
                catch (Exception)
                {
                    ModelState.AddModelError("", "操作执行失败.");
                }
            }
            // Reached after failed validation, a duplicate index code or a failed command; the
            // posted model is shown again.
            return View(model);
        }


        

    }
}
