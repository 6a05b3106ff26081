/*
 * Fetches one User by id from the backend's users path with the same steps as
 * EntityService.getEntity, but converts to User: headers from AddHeaders, a GET, then the object
 * under the "user" key. It returns null on a failed status or on any exception, whose message is
 * written to the console.
 */
using BranoRia.calrivio.common;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace BranoRia.calrivio.user
{
    internal class User{

        public string domain_id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string active { get; set; }

    }

    internal class UserService : EntityService{
        
        public UserService():base("user"){}

        public async Task<User> getUser(string id){
            User entity = null;
            try{
                using(HttpClient httpClient = new HttpClient()){
                    this.AddHeaders(httpClient);
                    // The id is appended as given, without escaping, so it must already be a valid
                    // path segment.
                    string url = GetURL() + "/" + id;
                    this.response = await httpClient.GetAsync(url);
                }

                if(response.IsSuccessStatusCode){
                    var responseData = await response.Content.ReadAsStringAsync();
                    dynamic data = serializer.DeserializeObject(responseData);
                    entity = serializer.ConvertToType<User>(data[entityName]);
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

            return entity;
        }

    }
}
