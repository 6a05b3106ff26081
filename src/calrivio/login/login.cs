/*
 * Posts the Login fields as JSON to the backend's tokens path. On a success status it reads the
 * object under "token", stores its id and user_id with the username and domain_name in the
 * application settings, and saves them. The stored token is what EntityService.AddHeaders sends on
 * later requests. A failed status or request error returns null.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using BranoRia.calrivio.common;

namespace BranoRia.calrivio.login
{
    internal class Login
    {
        public string username { get; set; }
        public string password { get; set; }
        public string domain_name { get; set; }
    }

    internal class LoginService : EntityService {

        /// <summary>
        /// base("token") makes the path "tokens"; the reply key read below is the same word.
        /// </summary>
        public LoginService(): base("token"){}

        public async Task<Token> loginAsync(Login login){
            Token token = null;
            try{
                string strLogin = this.serializer.Serialize(login);
                using(HttpClient httpClient = new HttpClient()){
                    var content = new StringContent(strLogin, Encoding.UTF8, "application/json");
                    // AddHeaders is not called, so this request carries neither the Accept header
                    // nor any earlier token.
                    this.response = await httpClient.PostAsync(GetURL(),content);
                }
                
                if(response.IsSuccessStatusCode){
                    var responseData = await response.Content.ReadAsStringAsync();
                    dynamic data = serializer.DeserializeObject(responseData);
                    token = serializer.ConvertToType<Token>(data["token"]);
                    Properties.Settings.Default.token = token.id;
                    Properties.Settings.Default.user_id = token.user_id;
                    Properties.Settings.Default.username = login.username;
                    Properties.Settings.Default.domain_name = login.domain_name;
                    Properties.Settings.Default.Save();
                }
            }
            catch (HttpRequestException e){
                Console.WriteLine(e.Message);
            }
            catch(TaskCanceledException){
                Console.WriteLine("Request canceled");
            }
            catch (Exception ex){
                Console.WriteLine(ex.Message);
            }
            return token;
        }

    }


}
