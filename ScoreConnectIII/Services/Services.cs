/*
 * Six interface and class pairs, each class implementing its own empty interface, so resolving any
 * of them yields an object with no members of its own to call.
 */
namespace ScoreConnectIII.Services
{
    // Registered by Startup; nothing calls a member of these yet.
    public interface IBotInfoService { }
    public class BotInfoService : IBotInfoService { }

    public interface ISaveNetworkService { }
    public class SaveNetworkService : ISaveNetworkService { }

    public interface IUpdaterService { }
    public class UpdaterService : IUpdaterService { }

    public interface IFirmwareUpdaterService { }
    public class FirmwareUpdaterService : IFirmwareUpdaterService { }

    public interface IRemoteSupportService { }
    public class RemoteSupportService : IRemoteSupportService { }

    public interface IServiceRestarterService { }
    public class ServiceRestarterService : IServiceRestarterService { }
}
