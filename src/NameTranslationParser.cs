/*
 * Turns a model's reply into source and target names split into labelled parts. Parse first quotes
 * the bare keys and strips code fences, then reads the s and t objects, each with a full name n
 * and a part list p. A part's Type is labelled at the moment it is set, using the thread-static
 * PartsCount, so the count has to be set before each part list is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Melteria.NameTranslator;

public class NameTranslationParser
{
    public static TranslationResponse Parse(string json)
    {
        // Quotes the bare one-letter keys so that JsonDocument.Parse accepts the text.
        json = json.Replace("{s:", "{\"s\":").Replace("n:", "\"n\":").Replace("p:", "\"p\":").Replace("t:", "\"t\":").Replace("y:", "\"y\":").Replace("a:", "\"a\":");

        // هو هذا \n السبب هو لسبب ما النموذج يضع 
        json = json.Replace("```json\n", string.Empty);
        json = json.Replace("```", string.Empty);

        // Malformed text makes Parse throw a JsonException, and the using declaration disposes the
        // document when the method returns.
        using var document = JsonDocument.Parse(json);
        var root = document.RootElement;
        // GetProperty throws KeyNotFoundException for any missing key, so an incomplete reply
        // fails the whole parse.
        var partsSource = root.GetProperty("s").GetProperty("p");
        // This has to run before the Select below, because each part's Type setter reads
        // PartsCount when it is assigned.
        NamePart.PartsCount = partsSource.EnumerateArray().Count();
        TranslationResponse response = new()
        {
            Source = new NameInfo()
            {
                FullName = root.GetProperty("s").GetProperty("n").GetString(),
                Parts = partsSource
                .EnumerateArray()
                .Select((p, i) => new NamePart
                {
                    Text = p.GetProperty("t").GetString(),
                    Type = (i + 1).ToString()
                }).ToList()
            }
        };
        // Labels the target's parts by their own count.
        var partsTarget = root.GetProperty("t").GetProperty("p");
        NamePart.PartsCount = partsTarget.GetArrayLength();
        response.Target = new NameInfo()
        {
            FullName = root.GetProperty("t").GetProperty("n").GetString(),
            Parts = partsTarget
            .EnumerateArray()
            .Select((p, i) => new NamePart
            {
                Text = p.GetProperty("t").GetString(),
                Type = (i + 1).ToString(),
                Alternatives = p.GetProperty("a").EnumerateArray().Select(a => a.GetString()).ToList()
            }).ToList()
        };

        return response;
    }
    public class NamePart
    {
        public string Text { get; set; } // The translated part, e.g., "محمد"
        string _type;
        public string Type { get => _type; set => _type = DetermineType(value); } 
        string DetermineType(string index)
        {
            // With PartsCount 3, "1" gives First name, "2" Middle name and "3" Last name; with one
            // part, "1" gives First name because that test comes first, and a non-numeric value is
            // kept as given.
            return int.TryParse(index, out var i) ? i == 1 ? "First name" : i == PartsCount ? "Last name" : "Middle name" : index;
        }
        /// <summary>
        /// Each thread keeps its own count, so parses running on different threads do not mix up
        /// their labels.
        /// </summary>
        [field: ThreadStatic]
        public static int PartsCount { get; set; }
        public List<string> Alternatives { get; set; } // List of alternatives, e.g., ["محمد", "محمّد", ...]
        public override string ToString()
        {
            // Alternatives that are null or empty, as on source parts, print the text alone.
            var alternativesText = Alternatives?.Any() == true ? $" (alternatives: {string.Join(", ", Alternatives)})" : "";
            return $"{Text}{alternativesText}";
        }
    }

    public class NameInfo
    {
        List<NamePart> _parts;
        public string FullName { get; set; }
        /// <summary>
        /// Setting Parts also resets PartsCount to the size of the new list.
        /// </summary>
        public List<NamePart> Parts { get => _parts; set { NamePart.PartsCount = value.Count; _parts = value; } }
        public override string ToString()
        {
            return string.Join(" ", Parts.Select(p => p.ToString()));
        }
    }
    public class TranslationResponse
    {
        public NameInfo Source { get; set; }
        public NameInfo Target { get; set; }
        public string ToFriendlyString()
        {
            // Source parts show their label and text, while target parts show their text with any
            // alternatives.
            return $"Original Name: {Source.FullName} Parts: {string.Join(", ", Source.Parts.Select(p => p.Type + ": " + p.Text))}" +
                   $" Translation: {Target.FullName} Parts: {string.Join(", ", Target.Parts.Select(p => p.ToString()))}";
        }
    }
}
