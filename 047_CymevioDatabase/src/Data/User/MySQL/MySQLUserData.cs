/*
 * Holds the settings of one MySQL user as plain properties over private fields, with no logic
 * between them. Most properties carry ReadOnly(true), which only stops editing in a
 * PropertyGrid-style view; code can still set every one. The two collection properties carry
 * Browsable(false), so such views hide them.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Cymevio.Database.Data.User.MySQL
{
    public class MySQLUserData : UserData
    {
        /// <summary>
        /// The four limits default to 0 because int fields are zero-initialised; nothing here
        /// checks their range.
        /// </summary>
        private int maxQuestion;
        private int maxUpdate;
        private int maxConnection;
        private int maxUserConnection;
        /// <summary>
        /// Starts null, unlike serverPriviliges, so readers must check it before enumerating; each
        /// key maps to its own list of strings.
        /// </summary>
        private Dictionary<string, List<string>> priviliges;
        private bool allDatabases;
        private bool allPrivileges;
        /// <summary>
        /// Both of these flags start true, while allDatabases and allPrivileges default to false.
        /// </summary>
        private bool usePassword = true;
        private bool grant = true;
        private List<string> serverPriviliges = new List<string>();
        private string host = string.Empty;

        public MySQLUserData()
        {
        }

        [ReadOnly(true)]
        public bool UsePassword
        {
            get
            {
                return usePassword;
            }
            set
            {
                usePassword = value;
            }
        }

        [ReadOnly(true)]
        public bool Grant
        {
            get
            {
                return grant;
            }
            set
            {
                grant = value;
            }
        }

        [ReadOnly(true)]
        public int MaxQuestion
        {
            get
            {
                return maxQuestion;
            }
            set
            {
                maxQuestion = value;
            }
        }

        [ReadOnly(true)]
        public int MaxUpdate
        {
            get
            {
                return maxUpdate;
            }
            set
            {
                maxUpdate = value;
            }
        }

        [ReadOnly(true)]
        public int MaxConnection
        {
            get
            {
                return maxConnection;
            }
            set
            {
                maxConnection = value;
            }
        }

        [ReadOnly(true)]
        public int MaxUserConnection
        {
            get
            {
                return maxUserConnection;
            }
            set
            {
                maxUserConnection = value;
            }
        }

        /// <summary>
        /// Returns the stored dictionary itself, so callers who change it change this user's data
        /// directly.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<string>> Priviliges
        {
            get
            {
                return priviliges;
            }
            set
            {
                priviliges = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, so items can be added without a null check.
        /// </summary>
        [Browsable(false)]
        public List<string> ServerPriviliges
        {
            get
            {
                return serverPriviliges;
            }
            set
            {
                serverPriviliges = value;
            }
        }

        [ReadOnly(true)]
        public bool AllDatabases
        {
            get
            {
                return allDatabases;
            }
            set
            {
                allDatabases = value;
            }
        }

        [ReadOnly(true)]
        public bool AllPrivileges
        {
            get
            {
                return allPrivileges;
            }
            set
            {
                allPrivileges = value;
            }
        }

        [ReadOnly(true)]
        public string Host
        {
            get
            {
                return host;
            }
            set
            {
                host = value;
            }
        }
    }
}
