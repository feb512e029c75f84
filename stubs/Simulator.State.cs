// The simulation state of the simulator stand-in (see Simulator.cs): its objects and their
// variables, seeded from simulator-data.txt beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SimulatorStandIn
{
    /// <summary>
    /// One simulator variable: a number or a text in its units, or a structure of other variables.
    /// </summary>
    internal sealed class Variable
    {
        public string Name;
        public string Units;
        public double Number;
        public string Text;
        public string[] Members;

        public bool IsText => Text != null;

        public Variable Copy()
        {
            return (Variable)MemberwiseClone();
        }
    }

    /// <summary>
    /// An object of the simulation: the user aircraft (id 0) or one the clients created.
    /// </summary>
    internal sealed class SimObject
    {
        public uint Id;
        public uint Type;
        public Client Owner;
        public readonly Dictionary<string, Variable> Variables = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
    }

    public sealed partial class Simulator
    {
        internal const uint UserObject = 0;

        /// <summary>
        /// The objects by id; the user aircraft is 0.
        /// </summary>
        internal readonly Dictionary<uint, SimObject> objects = new Dictionary<uint, SimObject>();

        /// <summary>
        /// The sections of the data file after [variables], line by line.
        /// </summary>
        private readonly Dictionary<string, List<string[]>> data = new Dictionary<string, List<string[]>>(StringComparer.OrdinalIgnoreCase);

        internal SimObject User => objects[UserObject];

        private void LoadData()
        {
            string folder = Path.GetDirectoryName(new Uri(typeof(Simulator).Assembly.CodeBase).LocalPath);
            string section = "";
            foreach (string raw in File.ReadAllLines(Path.Combine(folder, "simulator-data.txt")))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("["))
                {
                    section = line.Trim('[', ']');
                    data[section] = new List<string[]>();
                    continue;
                }
                data[section].Add(line.Split('|').Select(f => f.Trim()).ToArray());
            }
            var user = new SimObject { Id = UserObject, Type = 0 };
            foreach (string[] v in Section("variables"))
            {
                var variable = new Variable { Name = v[0], Units = v[1] };
                if (v[1] == "string")
                {
                    variable.Text = v[2];
                }
                else if (v[2].Contains(";") || IsStructure(v[1]))
                {
                    variable.Members = v[2].Split(';');
                }
                else
                {
                    variable.Number = double.Parse(v[2], CultureInfo.InvariantCulture);
                }
                user.Variables[variable.Name] = variable;
            }
            objects[UserObject] = user;
        }

        internal List<string[]> Section(string name)
        {
            return data.TryGetValue(name, out List<string[]> lines) ? lines : new List<string[]>();
        }

        private static bool IsStructure(string units)
        {
            return new[] { "latlonalt", "xyz", "initposition", "waypoint", "markerstate" }.Contains(units.ToLowerInvariant());
        }

        /// <summary>
        /// The object an id names: 0 and uint.MaxValue are the user aircraft.
        /// </summary>
        internal SimObject FindObject(uint id)
        {
            objects.TryGetValue(id == uint.MaxValue ? UserObject : id, out SimObject found);
            return found;
        }

        #region units

        /// <summary>
        /// Units of one kind and their factor to the kind's base unit.
        /// </summary>
        private static readonly Dictionary<string, Tuple<string, double>> units = new Dictionary<string, Tuple<string, double>>(StringComparer.OrdinalIgnoreCase)
        {
            { "feet", Tuple.Create("length", 0.3048) }, { "foot", Tuple.Create("length", 0.3048) }, { "ft", Tuple.Create("length", 0.3048) },
            { "meters", Tuple.Create("length", 1.0) }, { "meter", Tuple.Create("length", 1.0) }, { "m", Tuple.Create("length", 1.0) },
            { "kilometers", Tuple.Create("length", 1000.0) }, { "nautical miles", Tuple.Create("length", 1852.0) },
            { "degrees", Tuple.Create("angle", Math.PI / 180) }, { "degree", Tuple.Create("angle", Math.PI / 180) },
            { "radians", Tuple.Create("angle", 1.0) }, { "radian", Tuple.Create("angle", 1.0) },
            { "knots", Tuple.Create("speed", 1852.0 / 3600) }, { "knot", Tuple.Create("speed", 1852.0 / 3600) },
            { "meters per second", Tuple.Create("speed", 1.0) }, { "feet per second", Tuple.Create("speed", 0.3048) },
            { "feet per minute", Tuple.Create("speed", 0.3048 / 60) }, { "kilometers per hour", Tuple.Create("speed", 1 / 3.6) },
            { "gallons", Tuple.Create("volume", 3.78541) }, { "liters", Tuple.Create("volume", 1.0) },
            { "percent", Tuple.Create("ratio", 0.01) }, { "percent over 100", Tuple.Create("ratio", 1.0) },
        };

        /// <summary>
        /// A value from one unit into another of its kind; other units take it as it is.
        /// </summary>
        internal static double Convert(double value, string from, string to)
        {
            if (units.TryGetValue(from ?? "", out var f) && units.TryGetValue(to ?? "", out var t) && f.Item1 == t.Item1 && f.Item2 != t.Item2)
            {
                return value * f.Item2 / t.Item2;
            }
            return value;
        }

        #endregion
    }
}
