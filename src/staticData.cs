/*
 * Holds the app's two entity contexts, each opened on first access, and one shared transaction on
 * the eCTDTool context. Each getter first looks for its .sqlite file beside the executable, then
 * two directories up, then sets the connection string and opens it. A missing file or an exception
 * only shows a message box, and the context is still cached and returned. BeginTrans, Commit and
 * Rollback act on the eCTDTool context. By default Commit starts a new transaction and Rollback
 * closes and drops the context. Two methods map between long and short keyword names.
 */
using System;
using System.Data.SqlClient;

namespace eCTDTool
{
	public static class staticData
	{
		static CVMasterEntities _cv = null;
		static eCTDToolEntities _db = null;
		/// <summary>
		/// Non-null exactly while a transaction is open; HasTransaction reports this, and the
		/// transaction methods check it, so extra calls do nothing.
		/// </summary>
		static System.Data.Entity.DbContextTransaction _trans = null;

		public static CVMasterEntities CvMaster
		{
			get
			{
				// The context is cached before opening is tried, so after a failure later reads
				// return the same unopened context without trying again.
				if (_cv == null)
				{
					_cv = new CVMasterEntities();

					string filename = "CVMaster.sqlite";
					try
					{
						string debugPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
						string path = System.IO.Path.Combine(debugPath, filename);

						if (!System.IO.File.Exists(path))
						{
							// Two levels up, so a run from ...\bin\Debug finds the file in the
							// folder above bin.
							debugPath = System.IO.Path.GetDirectoryName(debugPath);
							debugPath = System.IO.Path.GetDirectoryName(debugPath);
							path = System.IO.Path.Combine(debugPath, filename);
						}

						if (System.IO.File.Exists(path))
						{
							_cv.Database.Connection.ConnectionString = string.Format("data source={0}", path);
							_cv.Database.Connection.Open();
						}
						else
						{
							System.Windows.Forms.MessageBox.Show("No sqlite database file", "Error");
						}
					}
					catch (Exception ex)
					{
						// The caption is the running method's name, here the getter get_CvMaster.
						System.Windows.Forms.MessageBox.Show(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().Name);
					}
				}
				return _cv;
			}
		}

		public static eCTDToolEntities EctdDatabase
		{
			get
			{
				if (_db == null)
				{
					_db = new eCTDToolEntities();

					string filename = "eCTDTool.sqlite";

					try
					{
						string debugPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
						string path = System.IO.Path.Combine(debugPath, filename);

						if (!System.IO.File.Exists(path))
						{
							debugPath = System.IO.Path.GetDirectoryName(debugPath);
							debugPath = System.IO.Path.GetDirectoryName(debugPath);
							path = System.IO.Path.Combine(debugPath, filename);
						}

						if (System.IO.File.Exists(path))
						{
							_db.Database.Connection.ConnectionString = string.Format("data source={0}", path);
							_db.Database.Connection.Open();
						}
						else
						{
							System.Windows.Forms.MessageBox.Show("No sqlite database file", "Error");
						}
					}
					catch (Exception ex)
					{
						// The caption is the running method's name, here the getter
						// get_EctdDatabase.
						System.Windows.Forms.MessageBox.Show(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod().Name);
					}
				}
				return _db;
			}
		}

		/// <summary>
		/// Short aliases that go through the same lazy getters.
		/// </summary>
		public static CVMasterEntities cv { get { return CvMaster; } }
		public static eCTDToolEntities db { get { return EctdDatabase; } }

		public static bool HasTransaction { get { return _trans != null; } }

		/// <summary>
		/// Does nothing when a transaction is already open. It uses _db directly, so EctdDatabase
		/// must have been read first.
		/// </summary>
		public static void BeginTrans()
		{
			if (_trans == null)
			{
				_trans = _db.Database.BeginTransaction();
			}
		}

		/// <summary>
		/// Does nothing without an open transaction. Without reBeginTrans, the connection is closed
		/// and the context disposed and cleared, so the next EctdDatabase read builds and opens a
		/// new one.
		/// </summary>
		public static void Rollback(bool reBeginTrans = false)
		{
			if (_trans != null)
			{
				_trans.Rollback();
				_trans.Dispose();
				_trans = null;

				if (reBeginTrans)
				{
					_trans = _db.Database.BeginTransaction();
				}
				else
				{
					_db.Database.Connection.Close();
					_db.Dispose();
					_db = null;
				}
			}
		}

		/// <summary>
		/// By default a new transaction starts at once; unlike Rollback, this never disposes the
		/// context.
		/// </summary>
		public static void Commit(bool reBeginTrans = true)
		{
			if (_trans != null)
			{
				_trans.Commit();
				_trans.Dispose();
				_trans = null;

				if (reBeginTrans)
				{
					_trans = _db.Database.BeginTransaction();
				}
			}
		}

		/// <summary>
		/// Maps the eight short names to long forms; any other value is returned unchanged.
		/// </summary>
		public static string GetFullKeywordName(string KWDefDescription)
		{
			switch (KWDefDescription)
			{
				case "study_id":
					KWDefDescription = "study id";
					break;
				case "study_title":
					KWDefDescription = "study title";
					break;
				case "site_id":
					KWDefDescription = "site id";
					break;
				case "species":
					KWDefDescription = "species for non clinical study";
					break;
				case "route":
					KWDefDescription = "route of administration for non clinical study";
					break;
				case "typeofcontrol":
					KWDefDescription = "type of control";
					break;
				case "product":
					KWDefDescription = "product name";
					break;
				case "dosageform":
					KWDefDescription = "dosage form";
					break;
			}
			return KWDefDescription;
		}

		public static string GetShortKeywordName(string KWDefDescription)
		{
			switch (KWDefDescription)
			{
				case "study id":
					KWDefDescription = "study_id";
					break;
				case "study title":
					KWDefDescription = "study_title";
					break;
				case "site id":
					KWDefDescription = "site_id";
					break;
				case "species for non clinical study":
					KWDefDescription = "species";
					break;
				case "route of administration for non clinical study":
					KWDefDescription = "route";
					break;
				case "type of control":
					KWDefDescription = "typeofcontrol";
					break;
				case "product name":
					KWDefDescription = "product";
					break;
				case "dosage form":
					KWDefDescription = "dosageform";
					break;
			}

			// After the mapping, any remaining spaces become underscores, so "a b" gives "a_b".
			// GetFullKeywordName does not turn them back, so the two methods are exact inverses
			// only for the eight listed names.
			KWDefDescription = KWDefDescription.Replace(' ','_');

			return KWDefDescription;
		}
	}
}
