// Part of the MongoDB server stand-in: query filter matching, following MongoDB's rules for arrays
// (a path through an array matches when any element matches).
using MongoDB.Bson;

namespace MongoServerStub;

internal static class Filter
{
    /// <summary>
    /// position[0] receives the index of the array element that matched, for the positional $ update.
    /// </summary>
    public static bool Matches(BsonDocument document, BsonDocument filter, int[] position)
    {
        foreach (var element in filter)
        {
            // Only $and is taken as a logical operator; $or or $nor is read as a field path and
            // never matches, unlike MongoDB.
            var matched = element.Name == "$and"
                ? element.Value.AsBsonArray.All(f => Matches(document, f.AsBsonDocument, position))
                : MatchesPath(document, element.Name.Split('.'), 0, element.Value, position);
            if (!matched)
            {
                return false;
            }
        }
        return true;
    }

    private static bool MatchesPath(BsonValue current, string[] parts, int index, BsonValue condition, int[] position)
    {
        if (index == parts.Length)
        {
            return MatchesValue(current, condition, position);
        }
        if (current is BsonDocument document)
        {
            return MatchesPath(document.GetValue(parts[index], null), parts, index + 1, condition, position);
        }
        if (current is BsonArray array)
        {
            if (int.TryParse(parts[index], out var arrayIndex))
            {
                return MatchesPath(arrayIndex < array.Count ? array[arrayIndex] : null, parts, index + 1, condition, position);
            }
            for (var i = 0; i < array.Count; i++)
            {
                if (array[i] is BsonDocument && MatchesPath(array[i], parts, index, condition, position))
                {
                    position[0] = i;
                    return true;
                }
            }
            return false;
        }
        return MatchesValue(null, condition, position);
    }

    /// <summary>
    /// A null value stands for a missing field.
    /// </summary>
    private static bool MatchesValue(BsonValue value, BsonValue condition, int[] position)
    {
        if (condition is not BsonDocument operators || operators.ElementCount == 0 || !operators.GetElement(0).Name.StartsWith("$"))
        {
            return Equal(value, condition);
        }
        foreach (var op in operators)
        {
            // $ne, $gt and the other operators, which MongoDB supports, throw here.
            var matched = op.Name switch
            {
                "$eq" => Equal(value, op.Value),
                "$in" => op.Value.AsBsonArray.Any(v => Equal(value, v)),
                "$elemMatch" => ElemMatch(value as BsonArray, op.Value.AsBsonDocument, position),
                _ => throw new NotSupportedException($"Unsupported query operator {op.Name}")
            };
            if (!matched)
            {
                return false;
            }
        }
        return true;
    }

    private static bool ElemMatch(BsonArray array, BsonDocument condition, int[] position)
    {
        for (var i = 0; array != null && i < array.Count; i++)
        {
            var matched = condition.ElementCount > 0 && condition.GetElement(0).Name.StartsWith("$")
                ? MatchesValue(array[i], condition, new int[1])
                : array[i] is BsonDocument element && Matches(element, condition, new int[1]);
            if (matched)
            {
                position[0] = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Equality as MongoDB has it: a missing field equals null, and an array equals a value it holds.
    /// </summary>
    public static bool Equal(BsonValue value, BsonValue expected)
    {
        if (value == null)
        {
            return expected.IsBsonNull;
        }
        // An array query value is only compared with the whole field, unlike MongoDB, which also
        // matches an array field that holds that array as an element.
        if (value is BsonArray array && !expected.IsBsonArray && array.Any(e => Equal(e, expected)))
        {
            return true;
        }
        return value.CompareTo(expected) == 0 && (value.BsonType == expected.BsonType || value.IsNumeric && expected.IsNumeric);
    }
}
