/*
 * Holds the settings of one PostgreSQL user as properties over private fields, with no logic
 * between them. Every property carries ReadOnly(true), so a PropertyGrid-style view shows it but
 * will not edit it, while code can still set it.
 */
using System;
using System.ComponentModel;

namespace Cymevio.Database.Data.User
{
    public class PostgreUserData : UserData
    {
        private bool allowCreateDb;
        private bool allowCreateUser;
        private bool isENCRYPTED;
        /// <summary>
        /// Only usePassword starts true; the other three flags default to false and the strings
        /// start empty.
        /// </summary>
        private bool usePassword = true;
        private string groupname = string.Empty;
        private string uid = string.Empty;
        /// <summary>
        /// Starts at DateTime.MinValue, so a ValidUntil equal to that value means no date has been
        /// assigned.
        /// </summary>
        private DateTime abstime = DateTime.MinValue;

        public PostgreUserData()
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
        public bool AllowCreateDb
        {
            get
            {
                return allowCreateDb;
            }
            set
            {
                allowCreateDb = value;
            }
        }

        [ReadOnly(true)]
        public bool AllowCreateUser
        {
            get
            {
                return allowCreateUser;
            }
            set
            {
                allowCreateUser = value;
            }
        }

        [ReadOnly(true)]
        public bool IsEncrypted
        {
            get
            {
                return isENCRYPTED;
            }
            set
            {
                isENCRYPTED = value;
            }
        }

        [ReadOnly(true)]
        public string Groupname
        {
            get
            {
                return groupname;
            }
            set
            {
                groupname = value;
            }
        }

        /// <summary>
        /// The public name SysId reads and writes the uid field.
        /// </summary>
        [ReadOnly(true)]
        public string SysId
        {
            get
            {
                return uid;
            }
            set
            {
                uid = value;
            }
        }

        /// <summary>
        /// The getter returns the stored value as is; no time-zone conversion is applied.
        /// </summary>
        [ReadOnly(true)]
        public DateTime ValidUntil
        {
            get
            {
                return abstime;
            }
            set
            {
                abstime = value;
            }
        }
    }
}
