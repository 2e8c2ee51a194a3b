using UnityEngine;
using System.Net.Mail;

/// <summary>
/// Sends the message a player types in the menu to the developer by mail. The mail server and the
/// addresses point at this machine unless set otherwise (README: running a local mail server).
/// </summary>
public class EmailTextComments : MonoBehaviour
{
    public static EmailTextComments instance;

    public string smtpHost = "localhost";
    public int smtpPort = 2525;
    public string fromAddress = "player@localhost";
    public string developerAddress = "developer@localhost";
    public string subject = "Player message";

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Sends in the background so the frame is not held up; the callers expect no result, so a
    /// failure is only logged.
    /// </summary>
    public void SendEmail(string _text)
    {
        MailMessage message = new MailMessage(fromAddress, developerAddress, subject, _text);
        SmtpClient client = new SmtpClient(smtpHost, smtpPort);
        client.SendMailAsync(message).ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                System.Exception e = task.Exception.GetBaseException();
                Debug.LogError("Email not sent to " + smtpHost + ":" + smtpPort + ": " + e.Message + " " + e.InnerException?.Message);
            }
            message.Dispose();
            client.Dispose();
        });
    }
}
