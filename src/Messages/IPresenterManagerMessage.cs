/*
 * Requests to the presenter manager. They register a presenter for a component with its login,
 * password, address and port, find one by component id, find one by connection settings, or reset.
 */
using System;

namespace ConnectionSettings.Application.Messages
{
    public interface IPresenterManagerMessage
    {
    }
}
