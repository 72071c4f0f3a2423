/*
 * Public and signed-in user pages for the ads site. LoginCheck checks the admin table first and
 * then the user table; for a user it stores UserName and UserId in session. The other actions read
 * Session["UserId"] to choose which user's ads to show and to check that an ad being edited or
 * deleted belongs to the caller. SaveAd stores uploaded files under ~/Files and records the path
 * on the ad before saving it through IAd.
 */
namespace VELRORA.Controllers
{
    using VELRORA.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.UI;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public class HomeController : Controller
    {

        IAdmin admin;
        IAd a;
        IUser u;
        
      

       
        public  HomeController(IAd ads,IUser users,IAdmin admins)
        {
           

            a = ads;
            u = users;
            admin = admins;
        }

        public ViewResult Index()
        {
            // UserName and UserId are set together at login and cleared together at logout, so a
            // non-null UserName means UserId can be parsed.
            if (Session["UserName"]==null)
            {
                return View(a.getAllAds());
            }
            else
            {
                return View("AfterLoginIndex", a.getAdsOfAUser(int.Parse(Session["UserId"].ToString())));
            }
            
        }


        public ActionResult About()
        {
            return View();
        }

      

        [HttpPost]
        public ActionResult SaveAd(Ad d)
        {
            if (Session["UserId"] == null)
            {
                ViewBag.x = "You must Login First";
                return View("Login");
            }
            
            // Any missing field sends the form back unsaved, before ModelState is consulted.
            if (d.Category == null)
            {
                return View("AddPost");
            }
            else if (d.Title == null)
            {
                return View("AddPost");
            }
            else if (d.Description == null)
            {
                return View("AddPost");
            }
            else if(d.Price == null)
            {
                return View("AddPost");
            }
            else if (d.Image==null)
            {
                return View("AddPost");
            }
            
            else if (ModelState.IsValid)
            {
                
                
                   
                    // The id is used as a file-name prefix: id 8 and file car.jpg give
                    // ~/Files/8car.jpg on disk and \Files\8car.jpg as the stored path.
                    int currentId = a.getCurrentAdId();
                    string imagePath = string.Empty;
                    for (int i = 0; i < Request.Files.Count; i++)
                    {
                        System.Web.HttpPostedFileBase file = Request.Files[i];
                        // GetFileName strips any directory part the client sent, keeping only the
                        // name.
                        string fileName = System.IO.Path.GetFileName(file.FileName);

                        imagePath ="\\Files\\"+currentId+fileName;
                        file.SaveAs(Server.MapPath("~/Files/" + currentId + fileName));
                    }
                    // When several files are posted, each one is saved, but only the last file's
                    // path is kept on the ad.
                    d.Image = imagePath;
                    // The owner is taken from the session, not from the posted form.
                    d.Uid = int.Parse(Session["UserId"].ToString());
                    a.saveAd(d);

                    return View("AfterLoginIndex", a.getAdsOfAUser(int.Parse(Session["UserId"].ToString())));

                }
            else
            {
                return View("AddPost");
            }


        }

        public ActionResult Addpost()
        {

            if (Session["UserName"] != null)
            {
                return View("AddPost");
            }

            else
            {
                ViewBag.x = "You must Login First";

                return View("Login");
            }

            

        }
     
            

        public ActionResult Login()
        {
            return View();
        }

       

        [HttpPost]
        public ActionResult Logout()
        {

            // Abandon clears the session only once the request ends, so the keys are nulled first
            // to take effect at once.
            Session["UserName"] = null;
            Session["UserId"] = null;

            Session.Abandon();

            return RedirectToAction("Index", "Home");
        }


        [HttpPost]
        public ActionResult LoginCheck()
        {


            string name = Request["UserName"];
            string passward = Request["Passward"];
            // Admin credentials are tried first, so a name and password valid in both tables log
            // in as admin.
            if (admin.checkUserName(name,passward))
            {
                Session["AdminName"] = name;
                return RedirectToAction("Index", "Admin");
            }else if (u.checkUserName(name,passward))
            {
               

              int userId = 0;
               
                Session["UserName"] = name;
                userId = u.getUserId(name);
                // Stored as a boxed int, which updateAd and DeleteConfirmed compare with an ad's
                // Uid through object.Equals.
                Session["UserId"] = userId;

                

                return View("AfterLoginIndex", a.getAdsOfAUser(userId));
               
               

            }
            else
            {
                ViewBag.x = "your password and usermane incorrect try again";
                return View("Login");
            }

        }

        public ActionResult updateAd(int id = 0)
        {
            Ad ad = a.selectAd(id);
            if (ad == null)
            {
                return HttpNotFound();
            }

            return View(ad);
        }

        [HttpPost]
        public ActionResult updateAd(Ad ad)
        {
            // Loads the stored ad through its own context, so attaching the posted ad for update
            // does not clash with this tracked copy.
            Ad old = a.selectAd(ad.Id);
            // object.Equals compares the boxed values: Uid 5 and session id 5 match. An ad owned
            // by another user gets 404, and so does an owned ad when the caller is signed out.
            if (old == null || !Equals(old.Uid, Session["UserId"]))
            {
                return HttpNotFound();
            }
            // Keeps the owner fixed whatever Uid the form posted.
            ad.Uid = old.Uid;
            a.updatAd(ad);

            return View("AfterLoginIndex", a.getAdsOfAUser(int.Parse(Session["UserId"].ToString())));
        }


        
        public ActionResult Delete(int id = 0)
        {
            Ad ad = a.getAd(id);
            if (ad == null)
            {
                return HttpNotFound();
            }
            return View(ad);
        }

        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(int id)
        {
            Ad ad = a.getAd(id);
            // Same ownership check as updateAd: only the ad's owner may delete it.
            if (ad == null || !Equals(ad.Uid, Session["UserId"]))
            {
                return HttpNotFound();
            }

            a.removeAd(id);

            return View("AfterLoginIndex", a.getAdsOfAUser(int.Parse(Session["UserId"].ToString())));
        }


        

        [HttpPost]
        public ActionResult Back()
        {
            if (Session["UserId"] == null)
            {
                ViewBag.x = "You must Login First";
                return View("Login");
            }
            return View("AfterLoginIndex", a.getAdsOfAUser(int.Parse(Session["UserId"].ToString())));
        }




        /// <summary>
        /// Returns true when the name is already taken; AllowGet lets the check be called with a
        /// GET request, which JsonResult refuses by default.
        /// </summary>
        public JsonResult  CheckUserName()
        {
            string name = Request["UserName"];

            if(u.checkUserName(name))
            {
              
                return Json(true, JsonRequestBehavior.AllowGet);
            }
                
            else
            {
                
                return Json(false, JsonRequestBehavior.AllowGet);
            }

            

        }

        public JsonResult selectByTitle(string title)
        {

            List<Ad> ads = a.searchByTitle(title);

        
            if (ads.Count!=0)
            {
                JsonConvert.SerializeObject(ads, Formatting.Indented,
                new JsonSerializerSettings
                {
                    PreserveReferencesHandling = PreserveReferencesHandling.Objects
                });
                // Copies only the listed fields into fresh Ad objects, so Uid and any other
                // members keep their default values in the JSON.
                List<Ad> listAds = new List<Ad>();
                foreach (Ad o in ads)
                {
                    Ad ad = new Ad();
                    ad.Title = o.Title;
                    ad.Category = o.Category;
                    ad.Description = o.Description;
                    ad.Price = o.Price;
                    ad.Id = o.Id;
                    ad.Image = o.Image;

                    listAds.Add(ad);
                }

                
                return Json(listAds, JsonRequestBehavior.AllowGet);

            }
            else
            {
                // No match yields a JSON null rather than an empty array.
                return Json(null, JsonRequestBehavior.AllowGet);
            }

            
              

          



        }



       
        
    }

   

}
