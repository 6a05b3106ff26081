/*
 * Base for REST lookups against the backend_url setting. The constructor derives a plural path
 * segment from an entity name, AddHeaders puts a JSON Accept header and the stored token on a
 * client, and getEntity fetches one record by id. The response lands in a protected field that
 * subclasses also assign.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Script.Serialization;
using BranoRia.calrivio.common;

namespace BranoRia.calrivio.common
{
    internal class EntityService
    {
        protected string entityName;
        protected string entitiesName;
        protected HttpResponseMessage response;
        protected JavaScriptSerializer serializer;

        public EntityService(string entityName){
            this.serializer = new JavaScriptSerializer();
            this.entityName = entityName;
            // The plural is the name plus 's', so "user" gives "users".
            this.entitiesName = entityName + 's';
        }

        protected void AddHeaders(HttpClient httpClient){
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // A blank or missing token means no token header, so requests made before a successful
            // login go without it.
            if(!String.IsNullOrWhiteSpace(Properties.Settings.Default.token)){
                httpClient.DefaultRequestHeaders.Add("token", Properties.Settings.Default.token);
            }
        }

        private EntityService(string entityName, string entitiesName):this(entityName){
            this.entitiesName = entitiesName;
        }

        /// <summary>
        /// No separator is inserted, so backend_url must end with one.
        /// </summary>
        public string GetURL(){
            return Properties.Settings.Default.backend_url + entitiesName;
        }

         public async Task<Entity> getEntity(string id){
            Entity entity = null;
            try{
                using(HttpClient httpClient = new HttpClient()){
                    this.AddHeaders(httpClient);
                    this.response = await httpClient.GetAsync(GetURL() + "/" + id);
                }

                if(response.IsSuccessStatusCode){
                    var responseData = await response.Content.ReadAsStringAsync();
                    dynamic data = serializer.DeserializeObject(responseData);
                    // A reply such as {"user": {...}} is read from the singular key. A missing key
                    // throws and falls to the last catch, which returns null just as a failed
                    // status does.
                    entity = serializer.ConvertToType<Entity>(data[entityName]);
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
