using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using Ninject.Modules;

namespace ConnectionSettings.Application;

/// <summary>
/// The start that the host loads. The host binds its own error agent, log agent and event handler
/// beside these; the agents that InjectAgentAttribute picks carry their kind under its full name.
/// </summary>
public sealed class ConnectionSettingsModule : NinjectModule
{
    private static readonly string AgentTypeKey = typeof(InjectAgentAttribute).FullName!;

    public override void Load()
    {
        Bind<IAgent<ISerializerMessage>, IReplyAgent<ISerializerMessage>>().To<Serializer>().InSingletonScope();
        Bind<IAgent<IPresenterManagerMessage>, IReplyAgent<IPresenterManagerMessage>>().To<PresenterManager>()
            .InSingletonScope().WithMetadata(AgentTypeKey, InjectingAgentType.PresenterManager);

        Bind<IAddNewSettingsService>().To<AddNewSettingsService>().InSingletonScope();
        Bind<IOpenSettingsFromFileService>().To<OpenSettingsFromFileService>().InSingletonScope();
        Bind<IRollBackService>().To<RollBackService>().InSingletonScope();
        Bind<IApplyConnectionSettingsService>().To<ApplyConnectionSettingsService>().InSingletonScope();

        Bind<IAgent>().To<SaveSettingsService>().InSingletonScope()
            .WithMetadata(AgentTypeKey, InjectingAgentType.SaveSettingsService);
        Bind<IAgent>().To<UpdateDeviceInformationService>().InSingletonScope()
            .WithMetadata(AgentTypeKey, InjectingAgentType.UpdateDeviceInformationService);
    }
}
