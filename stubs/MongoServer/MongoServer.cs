// Stand-in for a MongoDB server, which cannot be installed here: a small in-memory server that speaks the
// wire protocol (OP_QUERY handshake, OP_MSG commands) for what MongoDB.Driver 2.30 sends for this library's
// queries, doing the real work on the documents it is sent. Run it alone with
// `dotnet run --project stubs/MongoServer -- <port>`, or start it in-process with `new MongoServer(port)`.
using System.Net;
using System.Net.Sockets;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace MongoServerStub;

/// <summary>
/// connectionId is always 1 in this stub, where a real server gives each connection its own number.
/// </summary>
public sealed class MongoServer : IDisposable
{
    private readonly TcpListener _listener;
    private readonly Dictionary<string, List<BsonDocument>> _collections = new();
    private readonly Dictionary<long, (string Ns, List<BsonDocument> Docs)> _cursors = new();
    private readonly object _lock = new();
    private long _nextCursorId;

    public int Port { get; }

    /// <summary>
    /// Listens on 127.0.0.1 at the given port; 0 takes a free one.
    /// </summary>
    public MongoServer(int port = 0)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        _ = AcceptAsync();
    }

    public static async Task Main(string[] args)
    {
        using var server = new MongoServer(args.Length > 0 ? int.Parse(args[0]) : 27017);
        Console.WriteLine($"MongoDB stand-in listening on 127.0.0.1:{server.Port}");
        await Task.Delay(Timeout.Infinite);
    }

    public void Dispose() => _listener.Stop();

    private async Task AcceptAsync()
    {
        try
        {
            while (true)
            {
                _ = ServeAsync(await _listener.AcceptTcpClientAsync());
            }
        }
        catch (Exception e) when (e is SocketException or ObjectDisposedException)
        {
        }
    }

    private async Task ServeAsync(TcpClient client)
    {
        using (client)
        {
            var stream = client.GetStream();
            var header = new byte[16];
            try
            {
                while (await ReadExactAsync(stream, header))
                {
                    var body = new byte[BitConverter.ToInt32(header, 0) - 16];
                    if (!await ReadExactAsync(stream, body))
                    {
                        return;
                    }
                    var requestId = BitConverter.ToInt32(header, 4);
                    var opCode = BitConverter.ToInt32(header, 12);
                    var reply = opCode == 2004 ? ReplyToQuery(requestId, body) : ReplyToMsg(requestId, body);
                    if (reply != null)
                    {
                        await stream.WriteAsync(reply);
                    }
                }
            }
            catch (IOException)
            {
            }
        }
    }

    private static async Task<bool> ReadExactAsync(Stream stream, byte[] buffer)
    {
        for (var read = 0; read < buffer.Length;)
        {
            var n = await stream.ReadAsync(buffer.AsMemory(read));
            if (n == 0)
            {
                return false;
            }
            read += n;
        }
        return true;
    }

    private static BsonDocument ReadDocument(byte[] data, ref int pos)
    {
        var length = BitConverter.ToInt32(data, pos);
        var document = BsonSerializer.Deserialize<BsonDocument>(new MemoryStream(data, pos, length));
        pos += length;
        return document;
    }

    private static string ReadCString(byte[] data, ref int pos)
    {
        var end = Array.IndexOf(data, (byte)0, pos);
        var text = System.Text.Encoding.UTF8.GetString(data, pos, end - pos);
        pos = end + 1;
        return text;
    }

    private static byte[] Message(int responseTo, int opCode, byte[] prefix, BsonDocument document)
    {
        var bson = document.ToBson();
        var message = new MemoryStream();
        message.Write(BitConverter.GetBytes(16 + prefix.Length + bson.Length));
        message.Write(BitConverter.GetBytes(0));
        message.Write(BitConverter.GetBytes(responseTo));
        message.Write(BitConverter.GetBytes(opCode));
        message.Write(prefix);
        message.Write(bson);
        return message.ToArray();
    }

    /// <summary>
    /// OP_QUERY carries only the driver's first handshake; it is answered with OP_REPLY.
    /// </summary>
    private byte[] ReplyToQuery(int requestId, byte[] body)
    {
        var pos = 4;
        var collection = ReadCString(body, ref pos);
        pos += 8;
        var command = ReadDocument(body, ref pos);
        if (command.TryGetValue("$query", out var query))
        {
            command = query.AsBsonDocument;
        }
        command["$db"] = collection.Split('.')[0];
        var prefix = new byte[20];
        BitConverter.GetBytes(1).CopyTo(prefix, 16);
        return Message(requestId, 1, prefix, Execute(command));
    }

    /// <summary>
    /// OP_MSG: a body section holds the command, and each document sequence section becomes an array field of it.
    /// </summary>
    private byte[] ReplyToMsg(int requestId, byte[] body)
    {
        var flags = BitConverter.ToUInt32(body, 0);
        var end = body.Length - ((flags & 1) != 0 ? 4 : 0);
        var pos = 4;
        BsonDocument command = null;
        var sequences = new List<(string Name, BsonArray Docs)>();
        while (pos < end)
        {
            if (body[pos++] == 0)
            {
                command = ReadDocument(body, ref pos);
                continue;
            }
            var sectionEnd = pos + BitConverter.ToInt32(body, pos);
            pos += 4;
            var sequence = (Name: ReadCString(body, ref pos), Docs: new BsonArray());
            while (pos < sectionEnd)
            {
                sequence.Docs.Add(ReadDocument(body, ref pos));
            }
            sequences.Add(sequence);
        }
        foreach (var (name, docs) in sequences)
        {
            command[name] = docs;
        }
        var reply = Execute(command);
        return (flags & 2) != 0 ? null : Message(requestId, 2013, new byte[5], reply);
    }

    private BsonDocument Execute(BsonDocument command)
    {
        var name = command.GetElement(0).Name;
        var ns = command.GetValue("$db", "admin").AsString + "." + command[0];
        try
        {
            lock (_lock)
            {
                switch (name.ToLowerInvariant())
                {
                    case "hello":
                    case "ismaster":
                        return new BsonDocument
                        {
                            { "helloOk", true }, { "ismaster", true }, { "isWritablePrimary", true },
                            { "maxBsonObjectSize", 16 * 1024 * 1024 }, { "maxMessageSizeBytes", 48000000 },
                            { "maxWriteBatchSize", 100000 }, { "localTime", DateTime.UtcNow },
                            { "logicalSessionTimeoutMinutes", 30 }, { "connectionId", 1 },
                            { "minWireVersion", 0 }, { "maxWireVersion", 17 }, { "readOnly", false }, { "ok", 1.0 }
                        };
                    case "ping":
                    case "endsessions":
                        return Ok();
                    case "buildinfo":
                        return Ok().Add("version", "6.0.0").Add("versionArray", new BsonArray { 6, 0, 0, 0 });
                    case "insert":
                        return Insert(ns, command);
                    case "find":
                        return Find(ns, command);
                    case "aggregate":
                        return CursorReply(ns, Aggregate(ns, command["pipeline"].AsBsonArray), command["cursor"].AsBsonDocument);
                    case "getmore":
                        return GetMore(command);
                    case "killcursors":
                        foreach (var id in command["cursors"].AsBsonArray)
                        {
                            _cursors.Remove(id.ToInt64());
                        }
                        // Every requested id is reported as killed, even one that was never open,
                        // where a real server lists unknown ids under cursorsNotFound.
                        return Ok().Add("cursorsKilled", command["cursors"]);
                    case "update":
                        return Update(ns, command);
                    case "findandmodify":
                        return FindAndModify(ns, command);
                    case "delete":
                        return Delete(ns, command);
                    default:
                        return new BsonDocument { { "ok", 0.0 }, { "errmsg", $"no such command: '{name}'" }, { "code", 59 }, { "codeName", "CommandNotFound" } };
                }
            }
        }
        catch (Exception e) when (e is NotSupportedException or InvalidOperationException or KeyNotFoundException or FormatException)
        {
            return new BsonDocument { { "ok", 0.0 }, { "errmsg", e.Message }, { "code", 2 }, { "codeName", "BadValue" } };
        }
    }

    private static BsonDocument Ok() => new BsonDocument("ok", 1.0);

    private List<BsonDocument> Collection(string ns)
    {
        if (!_collections.TryGetValue(ns, out var documents))
        {
            _collections[ns] = documents = new List<BsonDocument>();
        }
        return documents;
    }

    private BsonDocument Insert(string ns, BsonDocument command)
    {
        var documents = Collection(ns);
        var writeErrors = new BsonArray();
        var inserted = 0;
        var index = 0;
        foreach (var document in command["documents"].AsBsonArray.Select(d => d.AsBsonDocument))
        {
            if (!document.Contains("_id"))
            {
                document.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
            }
            if (documents.Any(d => Filter.Equal(d["_id"], document["_id"])))
            {
                writeErrors.Add(new BsonDocument { { "index", index }, { "code", 11000 }, { "errmsg", $"E11000 duplicate key error collection: {ns} index: _id_" } });
                if (command.GetValue("ordered", true).ToBoolean())
                {
                    break;
                }
            }
            else
            {
                documents.Add(document);
                inserted++;
            }
            index++;
        }
        var reply = Ok().Add("n", inserted);
        return writeErrors.Count > 0 ? reply.Add("writeErrors", writeErrors) : reply;
    }

    private BsonDocument Find(string ns, BsonDocument command)
    {
        // The command's sort and projection fields are ignored here, so results come in insertion
        // order with every field, where a real server sorts and projects them.
        var filter = command.GetValue("filter", new BsonDocument()).AsBsonDocument;
        IEnumerable<BsonDocument> found = Collection(ns).Where(d => Filter.Matches(d, filter, new int[1]));
        found = found.Skip(command.GetValue("skip", 0).ToInt32());
        var limit = Math.Abs(command.GetValue("limit", 0).ToInt32());
        if (limit > 0)
        {
            found = found.Take(limit);
        }
        return CursorReply(ns, found.Select(d => d.DeepClone().AsBsonDocument).ToList(), command);
    }

    /// <summary>
    /// Only $match, $project, $unwind, $limit and $skip run in this stub; any other stage becomes
    /// an error reply with code 2, where a real server runs stages such as $group and $sort.
    /// </summary>
    private List<BsonDocument> Aggregate(string ns, BsonArray pipeline)
    {
        IEnumerable<BsonDocument> documents = Collection(ns).Select(d => d.DeepClone().AsBsonDocument).ToList();
        foreach (var stage in pipeline.Select(s => s.AsBsonDocument))
        {
            var argument = stage[0];
            documents = stage.GetElement(0).Name switch
            {
                "$match" => documents.Where(d => Filter.Matches(d, argument.AsBsonDocument, new int[1])).ToList(),
                "$project" => documents.Select(d => Project(d, argument.AsBsonDocument)).ToList(),
                "$unwind" => documents.SelectMany(d => Unwind(d, (argument.IsString ? argument : argument["path"]).AsString.Substring(1))).ToList(),
                "$limit" => documents.Take(argument.ToInt32()).ToList(),
                "$skip" => documents.Skip(argument.ToInt32()).ToList(),
                var other => throw new NotSupportedException($"Unsupported pipeline stage {other}")
            };
        }
        return documents.ToList();
    }

    /// <summary>
    /// Supports inclusion (1/true), "$path" expressions and excluding _id.
    /// </summary>
    private static BsonDocument Project(BsonDocument document, BsonDocument specification)
    {
        var projected = new BsonDocument();
        var keepId = true;
        foreach (var field in specification)
        {
            if (field.Value.IsString && field.Value.AsString.StartsWith("$"))
            {
                var value = Resolve(document, field.Value.AsString.Substring(1).Split('.'), 0);
                if (value != null)
                {
                    projected[field.Name] = value;
                }
            }
            else if (field.Value.ToBoolean() && document.TryGetValue(field.Name, out var value))
            {
                projected[field.Name] = value;
            }
            else if (field.Name == "_id")
            {
                keepId = field.Value.ToBoolean();
            }
        }
        if (keepId && document.TryGetValue("_id", out var id) && !projected.Contains("_id"))
        {
            projected.InsertAt(0, new BsonElement("_id", id));
        }
        return projected;
    }

    /// <summary>
    /// The value at a path; through an array it is the array of the elements' values.
    /// </summary>
    private static BsonValue Resolve(BsonValue current, string[] parts, int index)
    {
        if (index == parts.Length)
        {
            return current;
        }
        if (current is BsonArray array)
        {
            return new BsonArray(array.Select(e => Resolve(e, parts, index)).Where(v => v != null));
        }
        return current is BsonDocument document && document.TryGetValue(parts[index], out var value) ? Resolve(value, parts, index + 1) : null;
    }

    private static IEnumerable<BsonDocument> Unwind(BsonDocument document, string field)
    {
        if (!document.TryGetValue(field, out var value) || value.IsBsonNull)
        {
            return [];
        }
        if (!value.IsBsonArray)
        {
            return [document];
        }
        return value.AsBsonArray.Select(e =>
        {
            var copy = document.DeepClone().AsBsonDocument;
            copy[field] = e;
            return copy;
        });
    }

    private BsonDocument CursorReply(string ns, List<BsonDocument> documents, BsonDocument options)
    {
        var batchSize = options.GetValue("batchSize", 0).ToInt32();
        long id = 0;
        // With no batchSize, or 0, every document goes in the first batch here, where a real
        // server caps an unsized first batch at 101 documents.
        if (batchSize > 0 && documents.Count > batchSize && !options.GetValue("singleBatch", false).ToBoolean())
        {
            id = ++_nextCursorId;
            _cursors[id] = (ns, documents.Skip(batchSize).ToList());
            documents = documents.Take(batchSize).ToList();
        }
        return new BsonDocument { { "cursor", new BsonDocument { { "firstBatch", new BsonArray(documents) }, { "id", id }, { "ns", ns } } }, { "ok", 1.0 } };
    }

    private BsonDocument GetMore(BsonDocument command)
    {
        var id = command["getMore"].ToInt64();
        if (!_cursors.TryGetValue(id, out var cursor))
        {
            return new BsonDocument { { "ok", 0.0 }, { "errmsg", $"cursor id {id} not found" }, { "code", 43 }, { "codeName", "CursorNotFound" } };
        }
        var batchSize = command.GetValue("batchSize", 0).ToInt32();
        var batch = cursor.Docs.Take(batchSize > 0 ? batchSize : cursor.Docs.Count).ToList();
        cursor.Docs.RemoveRange(0, batch.Count);
        if (cursor.Docs.Count == 0)
        {
            _cursors.Remove(id);
            id = 0;
        }
        return new BsonDocument { { "cursor", new BsonDocument { { "nextBatch", new BsonArray(batch) }, { "id", id }, { "ns", cursor.Ns } } }, { "ok", 1.0 } };
    }

    /// <summary>
    /// The upsert flag is ignored, so a statement that matches nothing inserts nothing, unlike a
    /// real server.
    /// </summary>
    private BsonDocument Update(string ns, BsonDocument command)
    {
        int matched = 0, modified = 0;
        foreach (var statement in command["updates"].AsBsonArray.Select(u => u.AsBsonDocument))
        {
            var filter = statement["q"].AsBsonDocument;
            var arrayFilters = statement.GetValue("arrayFilters", new BsonArray()).AsBsonArray;
            foreach (var document in Collection(ns).ToList())
            {
                var position = new int[] { -1 };
                if (!Filter.Matches(document, filter, position))
                {
                    continue;
                }
                matched++;
                var before = document.DeepClone();
                Updater.Apply(document, statement["u"].AsBsonDocument, position[0], arrayFilters);
                modified += before.Equals(document) ? 0 : 1;
                if (!statement.GetValue("multi", false).ToBoolean())
                {
                    break;
                }
            }
        }
        return Ok().Add("n", matched).Add("nModified", modified);
    }

    /// <summary>
    /// The remove, upsert, sort and fields options are ignored; the first match in insertion order
    /// is always updated.
    /// </summary>
    private BsonDocument FindAndModify(string ns, BsonDocument command)
    {
        var filter = command.GetValue("query", new BsonDocument()).AsBsonDocument;
        var position = new int[] { -1 };
        var document = Collection(ns).FirstOrDefault(d => Filter.Matches(d, filter, position));
        if (document == null)
        {
            return Ok().Add("lastErrorObject", new BsonDocument { { "n", 0 }, { "updatedExisting", false } }).Add("value", BsonNull.Value);
        }
        var before = document.DeepClone();
        Updater.Apply(document, command["update"].AsBsonDocument, position[0], command.GetValue("arrayFilters", new BsonArray()).AsBsonArray);
        var value = command.GetValue("new", false).ToBoolean() ? document.DeepClone() : before;
        return Ok().Add("lastErrorObject", new BsonDocument { { "n", 1 }, { "updatedExisting", true } }).Add("value", value);
    }

    private BsonDocument Delete(string ns, BsonDocument command)
    {
        var deleted = 0;
        foreach (var statement in command["deletes"].AsBsonArray.Select(d => d.AsBsonDocument))
        {
            var documents = Collection(ns);
            var matching = documents.Where(d => Filter.Matches(d, statement["q"].AsBsonDocument, new int[1])).ToList();
            foreach (var document in statement.GetValue("limit", 0).ToInt32() == 1 ? matching.Take(1) : matching)
            {
                documents.Remove(document);
                deleted++;
            }
        }
        return Ok().Add("n", deleted);
    }
}
