/*
 * Manages users through the Mongo provider's own calls instead of SQL. Each method casts the
 * DbUser to MongoDbUser. A wrong user type throws inside the try and ends as an error dialog and
 * false. So does a provider stored as null because it was not a MongoProvider.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Common.Framework.Services;
using System;

namespace Cymevio.Database.Logic.User {

    public class MongoDBUserManager : UserManager {
        private readonly MongoProvider provider;
        private readonly IMessageService messageService;

        public override bool AddUser( Data.User.DbUser ud ) {
            try {
                provider.AddUser( (MongoDbUser)ud );
                string Message = "User successfully created:" + ud.UserName;
                messageService.ShowInfoDialog( Message );
                return true;
            } catch ( Exception ex ) {
                messageService.ShowErrorDialog( ex );
                return false;
            }
        }

        public override bool EditUser( Data.User.DbUser ud ) {
            try {
                // Editing makes the same provider.AddUser call as creating. Only the message
                // differs.
                provider.AddUser( (MongoDbUser)ud );
                string Message = "The user  '" + ud.UserName + "' successfully updated.";
                messageService.ShowInfoDialog( Message );
                return true;
            } catch ( Exception ex ) {
                messageService.ShowErrorDialog( ex );
                return false;
            }
        }

        public override bool DeleteUser( Data.User.DbUser DbUser ) {
            try {
                // A successful drop shows no dialog, unlike add and edit.
                provider.DropUser( (MongoDbUser)DbUser );
                return true;
            } catch ( Exception ex ) {
                messageService.ShowErrorDialog( ex );
                return false;
            }
        }


        public MongoDBUserManager(DatabaseProvider dialect, IMessageService messageService) {
            this.messageService = messageService;
            provider = dialect as MongoProvider;
        }
    }
}
