/*
 * Creates a connection settings component in two steps. AddNew sends Initialize to the serializer
 * with itself as sender and the caller's return channel as header, and the InitializeResult
 * handler then opens a presenter for the component and replies on that same channel.
 */
using System;
using System.Threading.Tasks;
using AgentModel;
using AgentModel.Contract;
using ConnectionSettings.Application.Messages;
using EditorModule.MessageSystem.CommandHeaders;
using EditorModule.MessageSystem;
using EditorModule.Messages;
using EditorModule.Messages.CommandResults;
using Ninject;

namespace ConnectionSettings.Application;

internal sealed partial class AddNewSettingsService : BaseAgent, IAddNewSettingsService
{
    public Task AddNew(
        Guid connectionSettingsComponentUId,
        string fileName,
        ReturnAddressHeader<CreateComponentByFileNamesResult> resultChannel)
    {
        return _serializer.Send(new Initialize(
            header: resultChannel,
            componentUId: connectionSettingsComponentUId,
            fileName: fileName,
            sender: this));
    }

    private Task Handle(InitializeResult c)
    {
        // Opening the presenter with empty login, password, address and port runs alongside the
        // reply, which carries only the component's unique id.
        return Task.WhenAll(
            _presenterManager.Send(new AddNewPresenter(
                projectComponentUId: c.ComponentUId, 
                login: string.Empty,
                password: string.Empty,
                ipAddress: string.Empty,
                port: string.Empty)),
            c.Header.ReturnChannel.Send(new CreateComponentByFileNamesResult
            {
                Component = new ProjectComponent
                {
                    UniqueId = c.ComponentUId,
                }
            }).AsTask());
    }
}
