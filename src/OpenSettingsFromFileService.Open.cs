/*
 * Opens a connection settings component from a file. Open hands the caller's header and this agent
 * to the serializer as DeserializeFromFile, and Handle receives the result, opens a presenter
 * filled with the read values, then answers the caller.
 */
using System;
using System.Threading.Tasks;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.MessageSystem;
using EditorModule.MessageSystem.CommandHeaders;
using EditorModule.Messages;
using EditorModule.Messages.CommandResults;
using FunctionalProgramming;
using Ninject;

namespace ConnectionSettings.Application;

internal sealed partial class OpenSettingsFromFileService : BaseAgent, IOpenSettingsFromFileService
{
    public Task Open(
        Guid connectionSettingsComponentUId,
        string fileName,
        ReturnAddressHeader<SuccessfulResult> header)
    {
        return _serializer.Send(new DeserializeFromFile(header, connectionSettingsComponentUId, fileName, Self));
    }

    private Task Handle(DeserializeFromFileResult r)
    {
        // The reply waits until the presenter is added. When the result carries an exception, the
        // return channel is cast to an error channel and gets SystemErrorResult in place of the
        // component.
        return _presenterManager
            .Send(new AddNewPresenter(r.ConnectionSettingsComponentUId, r.Login, r.Password, r.IpAddress, r.Port))
            .Then(() => r.Exception
                .Match(
                    ex => ((IErrorMessageChannel)r.Header.ReturnChannel).Send(new SystemErrorResult(ex)),
                    () => r.Header.ReturnChannel.Send(new OpenComponentFromFileResult
                    {
                        Component = new ProjectComponent
                        {
                            UniqueId = r.ConnectionSettingsComponentUId,
                        }
                    })));
    }
}
