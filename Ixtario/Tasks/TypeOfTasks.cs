/*
 * Names four task kinds, numbered 0 to 3, with ControlModule as the default 0.
 */
namespace Ixtario.Tasks
{
    public enum TypeOfTasks
    {
        ControlModule = 0,
        LinkModule = 1,
        WebServer = 2,
        MailServer = 3
    }
}
