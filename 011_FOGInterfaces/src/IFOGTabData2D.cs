/*
 * Declares an indexed, growable list of double arrays with caption, unit, settings name,
 * visibility and line styling. Items are read, replaced, appended singly or from another such
 * list, deleted, cleared or copied whole.
 */
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
    public interface IFOGTabData2D
    {
        string Caption { get; set; }
        string Unit { get; set; }
        string NameSettings { get; set; }

        bool IsVisible { get; set; }

        int Count { get; }

        double [] Get(int index);
        bool Set(int index, double [] item);
        int Add(double [] item);
        int Add(IFOGTabData2D item);
        bool Delete(int index);
        void Clear();

        IFOGLineSetting LineSetting { get; set; }

        IFOGTabData2D Copy();
    }
}
