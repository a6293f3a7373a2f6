namespace Cymevio.Database.Core.Collection
{
    using Cymevio.Common.Framework.Base;
    using Cymevio.Common.Framework.Services;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using System;

    /// <summary>
    /// The manager class to deal with collections.
    /// </summary>
    public class CollectionManager : BaseDbObjectManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionManager"/> class.
        /// </summary>
        public CollectionManager()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionManager"/> class.
        /// </summary>
        /// <param name="dialect">The provider to use for database operations.</param>
        /// <param name="ims">The message service to use for message dialog.</param>
        public CollectionManager(DatabaseProvider dialect, IMessageService ims)
        {
            this.msgService = ims;
            this.provider = dialect;
        }

        /// <summary>
        /// The function to create a DB object.
        /// </summary>
        /// <param name="provider">The provider to use for DB operations.</param>
        /// <param name="sqlCmd">The SQL DDL statement to use.</param>
        /// <returns>Returns true if successful.</returns>
        public override bool CreateDbObject(DatabaseProvider provider, string sqlCmd)
        {
            try
            {
                // The provider passed in is used here, not the one given to the constructor.
                // Success means only that the call did not throw.
                provider.CreateDbObject(sqlCmd, DbObjectType.COLLECTION);

                return true;
            }
            catch (Exception ex)
            {
                // Every exception is shown to the user here instead of propagating, so callers
                // only ever see false.
                this.msgService.ShowErrorDialog(ex);
            }

            return false;
        }

        /// <summary>
        /// The function to drop a DB object.
        /// </summary>
        /// <param name="sqlCmd">The SQL DDL statement to use.</param>
        /// <returns>Returns true if successful.</returns>
        public override bool DropDbObject(string sqlCmd)
        {
            try
            {
                // Unlike creation, the result comes from the provider itself, so false can be
                // returned without any error dialog being shown.
                return this.provider.DropDbObject(sqlCmd, DbObjectType.COLLECTION);
            }
            catch (Exception ex)
            {
                this.msgService.ShowErrorDialog(ex);
            }

            return false;
        }
    }
}
