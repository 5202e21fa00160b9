/*
 * Connects to the Telegram Bot API with a token and base URL taken from configuration, then starts
 * polling for updates. Test stores a text and sends it to one fixed chat. Each later incoming
 * message makes the bot send that stored text to the same chat and print the update as JSON. The
 * client is static, so every instance and the static Test use the one made by the latest
 * constructor.
 */
using Telegram.Bot.Polling;
using Telegram.Bot;
using Telegram.Bot.Types;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace Web1.Models
{
    public class TelgramBotHelper
    {
        /// <summary>
        /// Text sent by HandleUpdateAsync; it is null until Test(string) assigns it.
        /// </summary>
        private string textOutput;
        private static TelegramBotClient botClient;
        private bool start = true;

        public TelgramBotHelper(IConfiguration configuration)
        {
            // Each construction replaces the shared static client and starts another receiving
            // loop.
            botClient = new TelegramBotClient(new TelegramBotClientOptions(configuration["Telegram:Token"]!, configuration["Telegram:BaseUrl"]));
            botClient.StartReceiving(HandleUpdateAsync, HandleErrorAsync);
        }
        public void Test(string textOutput)
        {
            this.textOutput = textOutput;
            // Builds a chat with fixed fields instead of using a received one; only that chat is
            // passed to SendMessage.
            Message message = new Message();
            Thread.Sleep(700);
            message.Chat = new Chat();
            message.Chat.FirstName = "Alex";
            message.Chat.Id = 813504003;
            message.Chat.Type = Telegram.Bot.Types.Enums.ChatType.Private;
            message.Chat.Username = "sample_user";

            botClient.SendMessage(message.Chat, textOutput);
        }
        /// <summary>
        /// A constructor must have run first, because botClient is set only there; the method
        /// prints the bot's id and first name before sending.
        /// </summary>
        public static async Task Test(string textOutput, bool s)
        {
            var me = await botClient.GetMe();
            Console.WriteLine("Hello, World! I am user {0} and my name is {1}.", me.Id, me.FirstName);

            Message message = new Message()
            {
                Chat = new Chat()
                {
                    FirstName = "Alex",
                    Id = 813504003,
                    Type = Telegram.Bot.Types.Enums.ChatType.Private,
                    Username = "sample_user"
                }
            };

            await botClient.SendMessage(message.Chat, textOutput);
        }

        public async Task HandleUpdateAsync(ITelegramBotClient botClient, Update update, CancellationToken cancellationToken)
        {
            Message message = update.Message;
            // Updates that carry no message, such as non-message update types, are skipped.
            if (message == null)
            {
                return;
            }
            // Overwrites the sender's chat fields, so the reply goes to the fixed chat and not to
            // whoever wrote.
            message.Chat.FirstName = "Alex";
            message.Chat.Id = 813504003;
            message.Chat.Type = Telegram.Bot.Types.Enums.ChatType.Private;
            message.Chat.Username = "sample_user";

            await botClient.SendMessage(message.Chat, textOutput);

            Console.WriteLine(JsonConvert.SerializeObject(update));
        }
        public static async Task HandleErrorAsync(ITelegramBotClient botClient, Exception exception, CancellationToken cancellationToken)
        {
            // Polling errors are passed here and returned from without any action.
            return;
        }
    }
}
