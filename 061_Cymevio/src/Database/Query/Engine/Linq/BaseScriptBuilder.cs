/*
 * Base script builder: a builder keeps an edit-mode flag and is handed namespaces and the user's
 * query, then returns the generated header and footer text; here every such method is a no-op or
 * returns empty.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Scripting.Engine.Net.Builder {
    public class BaseScriptBuilder {

        public BaseScriptBuilder(bool editMode) {
            this.editMode = editMode;
        }

        bool editMode = true;
        public bool EditMode {
            get {
                return editMode;
            }set {
                editMode = value;
            }
        }

        public virtual void AddNamespace(string item) {

        }

        public virtual void SetQuery(string query) {

        }

        public virtual string GetHeaderCode() {
            return string.Empty;
        }

        public virtual string GetFooterCode() {
            return string.Empty;
        }        

    }
}
