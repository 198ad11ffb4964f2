namespace Evdania.Extran.Simulation
{
    /// <summary>
    /// Data Transfer Object Interface für Hochpunktregler (a regulated pipe, so an edge).
    /// </summary>
    public interface IHReglerDTO : IKanteDTO, INetzobjektDTO
    {
    }

    /// <summary>
    /// Data Transfer Object Interface für Zuflussregler (a regulated pipe, so an edge).
    /// </summary>
    public interface IQReglerDTO : IKanteDTO, INetzobjektDTO
    {
    }

    /// <summary>
    /// Data Transfer Object Interface für Schieber.
    /// </summary>
    public interface ISchieberDTO : IKanteDTO, INetzobjektDTO
    {
    }

    /// <summary>
    /// Data Transfer Object Interface für Drosseln.
    /// </summary>
    public interface IDrosselDTO : IKanteDTO, INetzobjektDTO
    {
    }

    /// <summary>
    /// Data Transfer Object Interface für Abzweige.
    /// </summary>
    public interface IAbzweigDTO : IKanteDTO, INetzobjektDTO
    {
    }

    /// <summary>
    /// Data Transfer Object Interface für Grund- und Seitenauslässe.
    /// </summary>
    public interface IGrundSeitenauslassDTO : IKanteDTO, INetzobjektDTO
    {
    }

    /// <summary>
    /// Parameter set of the ZEBEV pollutant model handed to IExtranSimulation.Init.
    /// </summary>
    public interface IParametersatzZebev
    {
    }
}
