// Stand-in for DevExpress XPO: the members that Taggy's files call, handing on to FirebirdClient.
// A persistent class maps to a table of its name, a column per public read-write property, OID the key.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using FirebirdSql.Data.FirebirdClient;

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption { None, SchemaOnly, DatabaseAndSchema, SchemaAlreadyExists }

    public interface IDataStore
    {
        IDbConnection Apri_Connessione();
    }

    /// <summary>Firebird data store built from an XPO connection string.</summary>
    public class FirebirdDataStore : IDataStore
    {
        private readonly string stringaConnessione;

        public FirebirdDataStore(string connessioneXpo, AutoCreateOption opzione)
        {
            AutoCreateOption = opzione;
            var parti = connessioneXpo.Split(';').Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2)
                                      .ToDictionary(x => x[0].Trim(), x => x[1].Trim(), StringComparer.OrdinalIgnoreCase);
            if (parti.TryGetValue("XpoProvider", out string provider) && provider != "Firebird")
                throw new NotSupportedException("XpoProvider " + provider);
            var builder = new FbConnectionStringBuilder
            {
                DataSource = parti["Server"],
                UserID = parti["User"],
                Password = parti["Password"],
                Database = parti["Database"],
                ServerType = (FbServerType)int.Parse(parti.TryGetValue("ServerType", out string tipo) ? tipo : "0"),
                Charset = parti.TryGetValue("Charset", out string charset) ? charset : "NONE",
            };
            stringaConnessione = builder.ConnectionString;
        }

        public AutoCreateOption AutoCreateOption { get; }

        /// <summary>
        /// Only DatabaseAndSchema does anything here, by creating a missing database; tables are
        /// never made or altered automatically, as XPO does, but only by UpdateSchema.
        /// </summary>
        public IDbConnection Apri_Connessione()
        {
            var connessione = new FbConnection(stringaConnessione);
            try
            {
                connessione.Open();
            }
            catch (FbException) when (AutoCreateOption == AutoCreateOption.DatabaseAndSchema)
            {
                // A missing database file is created, then opened.
                FbConnection.ClearPool(connessione);
                FbConnection.CreateDatabase(stringaConnessione, 16384, true, false);
                connessione.Open();
            }
            return connessione;
        }
    }
}

namespace DevExpress.Xpo.Metadata
{
    public class XPDictionary
    {
        public List<Type> Tipi { get; } = new List<Type>();

        public void GetDataStoreSchema(IEnumerable<Type> tipi)
        {
            foreach (Type t in tipi) { if (!Tipi.Contains(t)) Tipi.Add(t); }
        }
    }

    public class ReflectionDictionary : XPDictionary { }
}

namespace DevExpress.Xpo
{
    /// <summary>
    /// This attribute takes no AutoGenerate argument, so keys are never generated and Save writes
    /// the key as it stands; in XPO, Key(true) generates the key on insert.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class KeyAttribute : Attribute
    {
    }

    public interface IDataLayer
    {
        XPDictionary Dictionary { get; }
        IDataStore DataStore { get; }
    }

    public class ThreadSafeDataLayer : IDataLayer
    {
        public ThreadSafeDataLayer(XPDictionary dizionario, IDataStore dataStore)
        {
            Dictionary = dizionario;
            DataStore = dataStore;
        }

        public XPDictionary Dictionary { get; }
        public IDataStore DataStore { get; }
    }

    public static class XpoDefault
    {
        public static Session Session { get; set; }
        public static IDataLayer DataLayer { get; set; }

        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption)
        {
            return new FirebirdDataStore(connectionString, autoCreateOption);
        }
    }

    /// <summary>Persistent base class: an object read or saved through a Session.</summary>
    public abstract class XPLiteObject
    {
        protected XPLiteObject(Session session) { Session = session; }

        public Session Session { get; }
        internal bool Eliminato;

        public void Save() { Session.Save(this); }
    }

    public class Session : IDisposable
    {
        private readonly IDataLayer dataLayer;

        public Session(IDataLayer dataLayer) { this.dataLayer = dataLayer ?? XpoDefault.DataLayer; }

        private static List<PropertyInfo> Colonne(Type tipo)
        {
            return tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                       .Where(p => p.CanRead && p.CanWrite && p.DeclaringType != typeof(XPLiteObject)).ToList();
        }

        private static PropertyInfo Chiave(Type tipo)
        {
            return Colonne(tipo).FirstOrDefault(p => p.GetCustomAttribute<KeyAttribute>() != null) ?? tipo.GetProperty("OID");
        }

        private static string TipoSql(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(int) || t == typeof(short) || t == typeof(bool)) return "INTEGER";
            if (t == typeof(long)) return "BIGINT";
            if (t == typeof(float)) return "FLOAT";
            if (t == typeof(double) || t == typeof(decimal)) return "DOUBLE PRECISION";
            if (t == typeof(DateTime)) return "TIMESTAMP";
            // Strings become VARCHAR(1000) regardless of any size, whereas XPO's default string
            // column is 100 characters and its Size attribute changes it.
            return "VARCHAR(1000)";
        }

        private IDbCommand Comando(IDbConnection connessione, string sql, params (string nome, object valore)[] parametri)
        {
            IDbCommand cmd = connessione.CreateCommand();
            cmd.CommandText = sql;
            foreach (var (nome, valore) in parametri)
            {
                IDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = "@" + nome;
                p.Value = valore ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        /// <summary>Creates the class's table when it is missing.</summary>
        public void UpdateSchema(params Type[] tipi)
        {
            using (IDbConnection connessione = dataLayer.DataStore.Apri_Connessione())
            {
                foreach (Type tipo in tipi)
                {
                    object esiste = Comando(connessione, "SELECT COUNT(*) FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = @nome", ("nome", tipo.Name)).ExecuteScalar();
                    // A table that already exists is left as it is, so new properties get no
                    // column; XPO adds the missing columns when it updates the schema.
                    if (Convert.ToInt32(esiste) > 0) continue;
                    string chiave = Chiave(tipo).Name;
                    string colonne = string.Join(", ", Colonne(tipo).Select(p => "\"" + p.Name + "\" " + TipoSql(p.PropertyType) + (p.Name == chiave ? " NOT NULL PRIMARY KEY" : "")));
                    Comando(connessione, "CREATE TABLE \"" + tipo.Name + "\" (" + colonne + ")").ExecuteNonQuery();
                }
            }
        }

        /// <summary>Reads the row with that key, or gives null.</summary>
        public T GetObjectByKey<T>(object chiave) where T : XPLiteObject
        {
            // Each call builds a new object from a new connection, with no identity map, so two
            // reads of the same key give different instances, unlike a single XPO Session.
            Type tipo = typeof(T);
            List<PropertyInfo> colonne = Colonne(tipo);
            using (IDbConnection connessione = dataLayer.DataStore.Apri_Connessione())
            using (IDataReader lettore = Comando(connessione, "SELECT " + string.Join(", ", colonne.Select(p => "\"" + p.Name + "\"")) + " FROM \"" + tipo.Name + "\" WHERE \"" + Chiave(tipo).Name + "\" = @chiave", ("chiave", chiave)).ExecuteReader())
            {
                if (!lettore.Read()) return null;
                T oggetto = (T)Activator.CreateInstance(tipo, this);
                for (int i = 0; i < colonne.Count; i++)
                {
                    if (lettore.IsDBNull(i)) continue;
                    Type t = Nullable.GetUnderlyingType(colonne[i].PropertyType) ?? colonne[i].PropertyType;
                    colonne[i].SetValue(oggetto, Convert.ChangeType(lettore.GetValue(i), t));
                }
                return oggetto;
            }
        }

        /// <summary>Inserts or updates the object's row; a deleted object writes nothing.</summary>
        public void Save(XPLiteObject oggetto)
        {
            if (oggetto.Eliminato) return;
            Type tipo = oggetto.GetType();
            List<PropertyInfo> colonne = Colonne(tipo);
            string chiave = Chiave(tipo).Name;
            var valori = colonne.Select(p => (p.Name, p.GetValue(oggetto))).ToArray();
            using (IDbConnection connessione = dataLayer.DataStore.Apri_Connessione())
            {
                string sql = "UPDATE OR INSERT INTO \"" + tipo.Name + "\" (" + string.Join(", ", colonne.Select(p => "\"" + p.Name + "\""))
                           + ") VALUES (" + string.Join(", ", colonne.Select(p => "@" + p.Name)) + ") MATCHING (\"" + chiave + "\")";
                Comando(connessione, sql, valori).ExecuteNonQuery();
            }
        }

        public void Delete(XPLiteObject oggetto)
        {
            Type tipo = oggetto.GetType();
            PropertyInfo chiave = Chiave(tipo);
            using (IDbConnection connessione = dataLayer.DataStore.Apri_Connessione())
            {
                Comando(connessione, "DELETE FROM \"" + tipo.Name + "\" WHERE \"" + chiave.Name + "\" = @chiave", ("chiave", chiave.GetValue(oggetto))).ExecuteNonQuery();
            }
            oggetto.Eliminato = true;
        }

        public void Dispose() { }
    }
}
