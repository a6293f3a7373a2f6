/*
 * Draws the current database's diagram through a DrawingManager built on the diagram control. Each
 * draw or refresh clears the shapes, opens the provider connection, loads every table, initialises
 * relations, and then adds table shapes, relation connections and collection shapes. The
 * connection is closed in a finally block. DrawDiagram must run before Refresh, because Load uses
 * the provider and message service that it stores.
 */
using System;
using Cymevio.Database.Design.Editor;
using Cymevio.Database.Diagramming.Editor;
using Cymevio.Database.Main;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Logic.Gui.Drawing
{
    public class DiagrammingManager : IDiagramEditor
    {
        DatabaseDiagrammingEditor m_diagramControl = null;
        DrawingManager m_drawingManager = null;
        DatabaseProvider m_provider = null;
        IMessageService m_ims;

        public DiagrammingManager(DatabaseDiagrammingEditor diagramControl)
        {
            
            m_diagramControl = diagramControl;

            // The control gets this manager as its IDiagramEditor before the DrawingManager is
            // created.
            diagramControl.Init(this);

            m_drawingManager = new DrawingManager(diagramControl);
        }

        public void DrawDiagram(DatabaseProvider provider, IMessageService ims)
        {
            m_provider = provider;
            m_ims = ims;
            Load();
        }

        private void Load()
        {
            // When Loader.Load returns true, Load exits before touching the cursor or the shapes.
            if (Loader.Load(428)) return;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            m_drawingManager.ClearShapes();
            try
            {

                m_provider.ForceOpenConnection();

                Provider.Data.Database.DatabaseData database = m_provider.Server.CurrentDatabase;

                foreach (Provider.Data.Database.TableData table in database.Tables)
                {
                    // A failing table shows an error and the loop goes on, so that table is still
                    // drawn below.
                    try
                    {
                        m_provider.LoadTableData(table, false);
                    }
                    catch (Exception ex)
                    {
                        m_ims.ShowErrorDialog(ex);
                    }
                }

                m_provider.InitRelations(true);

                foreach (Provider.Data.Database.TableData table in database.Tables)
                    m_drawingManager.AddTableShape(table);
                foreach (Provider.Data.Database.RelationData connection in database.Relations)
                    m_drawingManager.AddConnection(connection);

                // Collection loads have no guard of their own, so one failure skips all later
                // collections.
                foreach (Provider.Mongo.Data.CollectionData collection in database.Collections)
                {
                    m_provider.LoadTableData(collection, false);
                    m_drawingManager.AddCollectionShape(collection);
                }

            }
            catch (Exception ex)
            {
                m_ims.ShowErrorDialog(ex);
            }
            finally
            {
                // Runs even after an error, so the forced connection never stays open.
                m_provider.ForceCloseConnection();
            }
            m_diagramControl.Refresh();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        public void ClearItems()
        {
            m_drawingManager.ClearShapes();
        }

        public void Refresh()
        {
            // Reloads everything from the stored provider rather than redrawing the existing
            // shapes.
            Load();
        }
    }
}
