/*
 * Stand-in for the CAD program's drawing database (Autodesk.AutoCAD.DatabaseServices): object
 * numbers, tables, block table records and transactions, with the members the plug-in calls.
 * Each object gets the next number when it becomes part of the drawing. Transactions, Close and
 * Dispose keep nothing apart (no undo): an object is in the drawing once it is appended. An object
 * that a transaction opened is closed when that transaction ends, and a disposed drawing is gone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite,
    }

    /// <summary>The number of an object; it prints as (n), and one without a drawing belongs to the working drawing.</summary>
    public struct ObjectId
    {
        long number;
        Database database;

        internal ObjectId(long number, Database database)
        {
            this.number = number;
            this.database = database;
        }

        public static ObjectId Null { get { return new ObjectId(); } }

        public long OldId
        {
            get { return number; }
            set { number = value; database = null; }
        }

        public Database Database { get { return database ?? HostApplicationServices.WorkingDatabase; } }

        public DBObject Open(OpenMode mode)
        {
            DBObject obj = Database.GetObject(this);
            obj.closed = false;
            return obj;
        }

        public static bool operator ==(ObjectId a, ObjectId b) { return a.number == b.number; }
        public static bool operator !=(ObjectId a, ObjectId b) { return a.number != b.number; }
        public override bool Equals(object obj) { return obj is ObjectId && this == (ObjectId)obj; }
        public override int GetHashCode() { return number.GetHashCode(); }
        public override string ToString() { return "(" + number + ")"; }
    }

    public class ObjectIdCollection : List<ObjectId>
    {
    }

    public class DBObjectCollection : List<DBObject>
    {
    }

    public class DBObject : IDisposable
    {
        internal Database database;

        public ObjectId ObjectId { get; internal set; }
        public ObjectId OwnerId { get; internal set; }

        public void Close() { }
        public void Dispose() { }

        /// <summary>Set when the transaction that opened the object has ended; it is open again once opened again.</summary>
        internal bool closed;

        internal void AssertReadEnabled()
        {
            if (closed)
                throw new Runtime.Exception("Das Objekt " + ObjectId + " ist nicht zum Lesen geöffnet.");
        }

        /// <summary>What the host's screen shows of the object after its number and type.</summary>
        internal virtual string Describe() { return ""; }

        internal virtual DBObject Clone() { return (DBObject)MemberwiseClone(); }
    }

    public static class HostApplicationServices
    {
        public static Database WorkingDatabase { get { return Application.DocumentManager.MdiActiveDocument.Database; } }
    }

    public class Database : IDisposable
    {
        readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        long next = 1;
        bool disposed;

        /// <summary>The drawing's variables as the ActiveX document reads and writes them.</summary>
        internal readonly Dictionary<string, object> Variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "LUPREC", (short)4 }, { "TILEMODE", (short)1 },
            { "UCSORG", new double[] { 0, 0, 0 } }, { "UCSXDIR", new double[] { 1, 0, 0 } }, { "UCSYDIR", new double[] { 0, 1, 0 } },
            { "PUCSORG", new double[] { 0, 0, 0 } }, { "PUCSXDIR", new double[] { 1, 0, 0 } }, { "PUCSYDIR", new double[] { 0, 1, 0 } },
        };

        /// <summary>A new drawing: block table with model and paper space, layer table with layer 0, a paper-space viewport.</summary>
        internal Database()
        {
            TransactionManager = new TransactionManager(this);
            BlockTable blockTable = new BlockTable();
            BlockTableId = Add(blockTable, ObjectId.Null);
            LayerTable layerTable = new LayerTable();
            LayerTableId = Add(layerTable, ObjectId.Null);
            blockTable.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            ObjectId paperSpaceId = blockTable.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            layerTable.Add(new LayerTableRecord { Name = "0" });
            PaperSpaceVportId = ((BlockTableRecord)GetObject(paperSpaceId)).AppendEntity(new Viewport());
        }

        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public ObjectId PaperSpaceVportId { get; }

        public bool TileMode { get { return (short)Variables["TILEMODE"] == 1; } }
        public short Luprec { get { return (short)Variables["LUPREC"]; } }
        public Point3d Ucsorg { get { return Point("UCSORG"); } }
        public Vector3d Ucsxdir { get { return Point("UCSXDIR").GetAsVector(); } }
        public Vector3d Ucsydir { get { return Point("UCSYDIR").GetAsVector(); } }
        public Point3d Pucsorg { get { return Point("PUCSORG"); } }
        public Vector3d Pucsxdir { get { return Point("PUCSXDIR").GetAsVector(); } }
        public Vector3d Pucsydir { get { return Point("PUCSYDIR").GetAsVector(); } }

        Point3d Point(string name)
        {
            double[] value = (double[])Variables[name];
            return new Point3d(value[0], value[1], value[2]);
        }

        /// <summary>The last number given; objects with a higher one do not exist yet.</summary>
        internal long LastNumber { get { return next - 1; } }

        internal ObjectId Add(DBObject obj, ObjectId ownerId)
        {
            obj.database = this;
            obj.ObjectId = new ObjectId(next, this);
            obj.OwnerId = ownerId;
            objects[next++] = obj;
            return obj.ObjectId;
        }

        internal DBObject GetObject(ObjectId id)
        {
            DBObject obj;
            if (disposed)
                throw new Runtime.Exception("Die Zeichnung ist freigegeben.");
            if (!objects.TryGetValue(id.OldId, out obj))
                throw new Runtime.Exception("Kein Objekt mit der Nummer " + id + ".");
            return obj;
        }

        internal DBObject Find(long number)
        {
            DBObject obj;
            objects.TryGetValue(number, out obj);
            return obj;
        }

        /// <summary>
        /// Copies each object, with the attributes of a block reference, into the owner block; the
        /// mapping lists each copy, those of the objects asked for as primary.
        /// </summary>
        public void DeepCloneObjects(ObjectIdCollection ids, ObjectId ownerId, IdMapping mapping, bool deferXlation)
        {
            BlockTableRecord owner = (BlockTableRecord)GetObject(ownerId);
            foreach (ObjectId id in ids)
            {
                Entity source = (Entity)GetObject(id);
                Entity copy = (Entity)source.Clone();
                mapping.Add(new IdPair(owner.AppendEntity(copy), true));
                if (source is BlockReference)
                    foreach (ObjectId attributeId in (BlockReference)source)
                        mapping.Add(new IdPair(((BlockReference)copy).AppendAttribute((AttributeReference)GetObject(attributeId).Clone()), false));
            }
        }

        public void Dispose() { disposed = true; }
    }

    public class IdMapping : List<IdPair>
    {
    }

    public struct IdPair
    {
        internal IdPair(ObjectId value, bool isPrimary)
        {
            Value = value;
            IsPrimary = isPrimary;
        }

        public ObjectId Value { get; }
        public bool IsPrimary { get; }
    }

    public class TransactionManager : IDisposable
    {
        readonly Database database;
        internal readonly List<Transaction> open = new List<Transaction>();

        internal TransactionManager(Database database) { this.database = database; }

        public Transaction StartTransaction()
        {
            open.Add(new Transaction(database, this));
            return open[open.Count - 1];
        }

        /// <summary>Opens the object in the newest transaction that has not ended.</summary>
        public DBObject GetObject(ObjectId id, OpenMode mode) { return open.Count == 0 ? database.GetObject(id) : open[open.Count - 1].GetObject(id, mode); }
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) { return GetObject(id, mode); }
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }
        public void Dispose() { }
    }

    public class Transaction : IDisposable
    {
        readonly Database database;
        readonly TransactionManager manager;
        readonly List<DBObject> opened = new List<DBObject>();

        internal Transaction(Database database, TransactionManager manager)
        {
            this.database = database;
            this.manager = manager;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            DBObject obj = database.GetObject(id);
            obj.closed = false;
            opened.Add(obj);
            return obj;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) { return GetObject(id, mode); }
        public void Commit() { }

        /// <summary>Ends the transaction, closing what it opened.</summary>
        public void Dispose()
        {
            opened.ForEach(obj => obj.closed = true);
            manager.open.Remove(this);
        }
    }

    public class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }

        internal override string Describe() { return Name; }
    }

    /// <summary>Records in the order they were added, found by name ignoring case.</summary>
    public class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        readonly List<SymbolTableRecord> records = new List<SymbolTableRecord>();

        internal ObjectId Add(SymbolTableRecord record)
        {
            records.Add(record);
            return database.Add(record, ObjectId);
        }

        public ObjectId this[string name]
        {
            get
            {
                SymbolTableRecord record = records.Find(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
                if (record == null)
                    throw new Runtime.Exception("Kein Eintrag \"" + name + "\".");
                return record.ObjectId;
            }
        }

        public IEnumerator<ObjectId> GetEnumerator() { return records.Select(r => r.ObjectId).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class BlockTable : SymbolTable
    {
    }

    public class LayerTable : SymbolTable
    {
    }

    public class LayerTableRecord : SymbolTableRecord
    {
    }

    /// <summary>A block definition, or a layout's space; its entities in the order they were appended.</summary>
    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";

        readonly List<ObjectId> entities = new List<ObjectId>();

        public bool IsLayout
        {
            get
            {
                return string.Equals(Name, ModelSpace, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Name, PaperSpace, StringComparison.OrdinalIgnoreCase);
            }
        }

        public bool IsAnonymous { get { return Name.StartsWith("*") && !IsLayout; } }

        public Point3d Origin { get; set; }

        public ObjectId AppendEntity(Entity entity)
        {
            ObjectId id = database.Add(entity, ObjectId);
            entities.Add(id);
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator() { return entities.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
