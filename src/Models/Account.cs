/*
 * Reads and writes user rows through one Entity Framework context kept for the life of each
 * Account object. Searches and the name check load every user into memory and use ordinal,
 * case-sensitive string tests. Login writes the matched user to the ASP.NET session, so it needs a
 * live HttpContext.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web;
namespace Test_MVC.Models
{
    interface IAccount
    {
        bool saveUserProfile(UserProfile c);
        string validateUserProfile(UserProfile c);
        bool updateUser(UserProfile emp);
        List<UserProfile> searchUser(string s);
        UserProfile getUser(int id);
        bool DeleteUser(int id);
        bool checkUserAvailability(string userName);
    }
    public class Account:IAccount
    {
        /// <summary>
        /// Shared by every method, so entities loaded by one call stay tracked for the next.
        /// </summary>
        private db ctx = new db();
        public List<UserProfile> searchUser(string s)
        {
            var c = ctx.UserProfile.ToList();
            List<UserProfile> Match = new List<UserProfile>();
            // An empty s matches every user, and a null Country, Email or UserName on any row
            // throws NullReferenceException.
            foreach (var x in c)
                if (x.Country.Contains(s) || x.Email.Contains(s) || x.UserName.Contains(s))
                {
                    Match.Add(x);
                }
            return Match;
        }
        public bool DeleteUser(int id)
        {
            // First throws InvalidOperationException when no user has this id, so the method never
            // returns false.
            var x = (from c in ctx.UserProfile where c.UserId == id select c).First();
            ctx.UserProfile.Remove(x);
            ctx.SaveChanges();
            return true;
        }
        public string validateUserProfile(UserProfile c)
        {
            UserProfile x = null;
            try
            {
                // When no row matches both name and password, First throws. The catch then clears
                // both session keys and returns null; otherwise the user's Type is returned.
                x = (from i in ctx.UserProfile where i.UserName == c.UserName && i.Password == c.Password select i).First();
                System.Web.HttpContext.Current.Session["Id"] = x.UserId;
                System.Web.HttpContext.Current.Session["user"] = x;
            }
            catch (InvalidOperationException)
            {
                System.Web.HttpContext.Current.Session["Id"] = null;
                System.Web.HttpContext.Current.Session["user"] = null;
                return null;
            }
            return x.Type;
        }

        public bool saveUserProfile(UserProfile c)
        {
            ctx.UserProfile.Add(c);
            ctx.SaveChanges();
            return true;
        }
        public bool updateUser(UserProfile emp)
        {
            // Marks every column modified, so all fields of emp overwrite the stored row.
            ctx.Entry(emp).State = EntityState.Modified;
            ctx.SaveChanges();
            return true;
        }
        public UserProfile getUser(int id)
        {
            var x = (from c in ctx.UserProfile where c.UserId == id select c).First();
            return x;
        }
        public bool checkUserAvailability(string userName)
        {
            // Returns true when the name is already taken, matched exactly and case-sensitively.
            var x = ctx.UserProfile.ToList();
            foreach (var c in x)
            {
                if (c.UserName == userName)
                {
                    return true;
                }
            }
            return false;
        }
        
    }
}
