// Part of the MongoDB server stand-in: applies an update document, either a whole-document replacement or
// $set/$push, with the positional "$" and filtered "$[id]" path forms.
using MongoDB.Bson;

namespace MongoServerStub;

internal static class Updater
{
    public static void Apply(BsonDocument document, BsonDocument update, int position, BsonArray arrayFilters)
    {
        if (update.ElementCount == 0 || !update.GetElement(0).Name.StartsWith("$"))
        {
            var id = document["_id"];
            document.Clear();
            document.Add("_id", id);
            document.AddRange(update.Where(e => e.Name != "_id").Select(e => new BsonElement(e.Name, e.Value.DeepClone())));
            return;
        }
        foreach (var op in update)
        {
            foreach (var field in op.Value.AsBsonDocument)
            {
                foreach (var (container, key) in Targets(document, field.Name.Split('.'), 0, position, arrayFilters).ToList())
                {
                    switch (op.Name)
                    {
                        case "$set":
                            Set(container, key, field.Value.DeepClone());
                            break;
                        case "$push":
                            // A present value that is not an array is replaced by a new array
                            // here, where a real server rejects the $push.
                            if (Get(container, key) is not BsonArray array)
                            {
                                Set(container, key, array = new BsonArray());
                            }
                            // $each is honoured, but $position, $slice and $sort beside it are
                            // ignored, unlike a real server.
                            if (field.Value is BsonDocument each && each.Contains("$each"))
                            {
                                array.AddRange(each["$each"].AsBsonArray.Select(v => v.DeepClone()));
                            }
                            else
                            {
                                array.Add(field.Value.DeepClone());
                            }
                            break;
                        // Operators other than $set and $push, such as $inc or $unset, fail here,
                        // though a real server applies them.
                        default:
                            throw new NotSupportedException($"Unsupported update operator {op.Name}");
                    }
                }
            }
        }
    }

    /// <summary>
    /// The container and key of every place a path names, creating missing documents on the way.
    /// </summary>
    private static IEnumerable<(BsonValue Container, string Key)> Targets(BsonValue current, string[] parts, int index, int position, BsonArray arrayFilters)
    {
        var part = parts[index];
        IEnumerable<string> keys = [part];
        if (current is BsonArray array && part.StartsWith("$"))
        {
            if (part == "$")
            {
                keys = position >= 0 ? [position.ToString()] : throw new InvalidOperationException("The positional operator did not find the match needed from the query.");
            }
            else
            {
                var identifier = part.Substring(2, part.Length - 3);
                var filter = new BsonDocument(arrayFilters.Select(f => f.AsBsonDocument)
                    .Where(f => f.Names.Any(n => n.Split('.')[0] == identifier)).SelectMany(f => f));
                keys = Enumerable.Range(0, array.Count)
                    .Where(i => identifier == "" || Filter.Matches(new BsonDocument(identifier, array[i]), filter, new int[1]))
                    .Select(i => i.ToString()).ToList();
            }
        }
        foreach (var key in keys)
        {
            if (index == parts.Length - 1)
            {
                yield return (current, key);
                continue;
            }
            var next = Get(current, key);
            if (next == null || next.IsBsonNull)
            {
                Set(current, key, next = new BsonDocument());
            }
            foreach (var target in Targets(next, parts, index + 1, position, arrayFilters))
            {
                yield return target;
            }
        }
    }

    private static BsonValue Get(BsonValue container, string key)
    {
        if (container is BsonArray array)
        {
            var index = int.Parse(key);
            return index < array.Count ? array[index] : null;
        }
        return container.AsBsonDocument.GetValue(key, null);
    }

    private static void Set(BsonValue container, string key, BsonValue value)
    {
        if (container is BsonArray array)
        {
            var index = int.Parse(key);
            while (array.Count <= index)
            {
                array.Add(BsonNull.Value);
            }
            array[index] = value;
            return;
        }
        container.AsBsonDocument[key] = value;
    }
}
