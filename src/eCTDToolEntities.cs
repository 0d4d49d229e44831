/*
 * Provides the Entity Framework context for the tool's SQLite database, plus an extension that
 * points the context at a database file. Open should be called on a new context before querying,
 * because it replaces the connection string and opens the connection. It returns false and shows a
 * message box when no file is found or opening fails.
 */
namespace eCTDTool
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Windows.Forms;
    using System.Reflection;
    using System.IO;

    public static class eCTDToolEntitiesExtension
    {
        public static bool Open(this eCTDToolEntities db, IWin32Window parent)
        {
            bool result = false;
            try
            {
                string folderPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                string filePath = Path.Combine(folderPath, "eCTDTool.sqlite");
                // When the file is not beside the executable, the folder two levels up is tried;
                // for an executable in <project>\bin\Debug this finds <project>\eCTDTool.sqlite.
                if (!File.Exists(filePath))
                {
                    folderPath = Path.GetDirectoryName(folderPath);
                    folderPath = Path.GetDirectoryName(folderPath);
                    filePath = Path.Combine(folderPath, "eCTDTool.sqlite");
                }

                if (File.Exists(filePath))
                {
                    // The connection string taken from configuration is overwritten with one that
                    // names only the data source file.
                    db.Database.Connection.ConnectionString = string.Format("data source={0}", filePath);
                    db.Database.Connection.Open();
                    result = true;
                }
                else
                {
                    Utilities.MessageBox.Show(parent, "No sqlite database file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                Utilities.MessageBox.Show(parent, ex.Message, MethodBase.GetCurrentMethod().Name, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            return result;
        }
    }

    public class eCTDToolEntities : DbContext
    {
        public eCTDToolEntities()
            : base("name=eCTDToolEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model must come from the mapping metadata named in the connection string;
            // building it through Code First is refused with this exception.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<Submission> Submissions { get; set; }
        public virtual DbSet<OutputDocument> OutputDocuments { get; set; }
        public virtual DbSet<UUID> UUIDs { get; set; }
        public virtual DbSet<DocumentPoolView> DocumentPoolViews { get; set; }
        public virtual DbSet<Document> Documents { get; set; }
        public virtual DbSet<DocumentTitle> DocumentTitles { get; set; }
        public virtual DbSet<DocumentUse> DocumentUses { get; set; }
    }
}
