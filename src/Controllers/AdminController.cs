/*
 * Admin area actions backed by the injected IAdmin repository. LoginCheck stores the admin name in
 * Session["AdminName"]. Both delete actions run only while that key is set; otherwise they send
 * the caller to the Login view with a message. After a deletion, the refreshed list is rendered
 * directly rather than through a redirect.
 */
namespace VELRORA.Controllers
{
    using VELRORA.Models;
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Routing;

    public class AdminController : Controller
    {


        IAdmin admin;
        public AdminController(IAdmin admins)
        {
            admin = admins;

        }

      public ViewResult Login()
        {
            return View();
        }

        [HttpPost]
        public ActionResult LoginCheck()
        {
            string name = Request["UserName"];
            string passward = Request["Passward"];
            if (admin.checkUserName(name,passward))
            {
                Session["AdminName"] = name;
                return View("Index");
            }
            else
            {
                ViewBag.x = "your password and usermane incorrect try again";
                return View("Login");
            }

        }



        [HttpGet]
        public ActionResult SignIn()
        {

            // Renders the Home About view by its full path, because the view is not in the Admin
            // folder.
            return View("~/Views/Home/About.cshtml");
        }

    
     
     
       

        public ViewResult Index()
        {
            return View();
        }

        public ViewResult User()
        {
            return View(admin.getUsers());
        }

        [ActionName("Delete")]
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (Session["AdminName"] == null)
            {
                ViewBag.x = "You must Login First";
                return View("Login");
            }

            // Removes the user together with all of that user's ads, then re-reads the user list
            // so the view shows the result.
            admin.deleteUser(id);
            return View("User", admin.getUsers());
        }

        [HttpPost]
        [ActionName("DeletePost")]
        public ActionResult DeletePost(int id)
        {
            if (Session["AdminName"] == null)
            {
                ViewBag.x = "You must Login First";
                return View("Login");
            }
            // Does nothing when no ad has this id; the Posts view still renders the current list.
            admin.deletePost(id);
          
            return View("Posts", admin.showAds());

        }
        public ViewResult Posts()
        {
            return View(admin.showAds());
          
        }
      
        public ViewResult Reports()
        {
            return View();
        }
        
        public ViewResult AdminProfile()
        {
            return View();
        }
    }
}
