/*
 * Registers new users: SaveSignUp adds the posted user only when model validation passes and IUser
 * reports the name unused, then redirects to the Home login page. Otherwise the sign-up form is
 * shown again.
 */
namespace VELRORA.Controllers
{
    using VELRORA.Models;
    using System.Web;
    using System.Web.Mvc;

    public class SignUpController : Controller
    {



      
        IAd a;
        IUser u;

        public SignUpController(IAd ads,IUser users)
        {


            a = ads;
            u = users;
        }
        public ActionResult SignUp()
        {
            return View();
        }

        [HttpPost]
        public ActionResult SaveSignUp(User user)
        {
            // Writes through its own context rather than through IUser.
            VELRORA.Models.Database1Entities1 d = new Models.Database1Entities1();

            if (ModelState.IsValid && !u.checkUserName(user.UserName))
            {


                d.Users.Add(user);
                d.SaveChanges();

                return RedirectToAction("Login", "Home");
            }


            else
            {
                return View("SignUp");
            }





        }


    }
}
