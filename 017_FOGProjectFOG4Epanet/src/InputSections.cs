/*
 * Names the sections of an EPANET formatted input file, from Title through End. Members take
 * implicit values from 0 in this order, so inserting or reordering one changes their numbers.
 */
namespace FOG.Project.FOG4Epanet
{
    internal enum InputSections
    {
        Title,
        Junctions,
        Reservoirs,
        Tanks,
        Pipes,
        Pumps,
        Valves,
        Tag,
        Emitters,
        Curves,
        Patterns,
        Energy,
        Status,
        Controls,
        Rules,
        Demands,
        Quality,
        Reactions,
        Sources,
        Mixing,
        Options,
        Coordinates,
        Times,
        Report,
        Vertices,
        End
    }
}
