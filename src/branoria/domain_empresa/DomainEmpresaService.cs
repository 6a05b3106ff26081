/*
 * Fetches a single domain_empresa record from a REST endpoint by id. The GET goes to the base URL
 * plus "/" and the id, with headers set by the inherited AddHeaders, and a successful JSON body is
 * unwrapped and converted to DomainEmpresa. Any failure is written to the console and yields null
 * rather than throwing.
 */
using BranoRia.calrivio.common;
using BranoRia.branoria.domain_empresa;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace BranoRia.branoria.domain_empresa
{
    class DomainEmpresaService : EntityService
    {
        public DomainEmpresaService() : base("domain_empresa")
        {
        }

        public async Task<DomainEmpresa> getDomainEmpresa(string id)
        {
            DomainEmpresa entity = null;

            try
            {
                using (var httpClient = new HttpClient())
                {
                    AddHeaders(httpClient);

                    var url = GetURL() + "/" + id;
                    // response is not declared here, so the result is kept in a member of the
                    // service instance and read after the using block.
                    response = await httpClient.GetAsync(url);
                }

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    dynamic jsonResult = serializer.DeserializeObject(content);
                    // The record sits under a key named by entityName, and only that value is
                    // converted.
                    entity = serializer.ConvertToType<DomainEmpresa>(jsonResult[entityName]);
                }
            }
            catch (HttpRequestException e1)
            {
                Console.WriteLine(e1.Message);
            }
            catch(TaskCanceledException)
            {
                Console.WriteLine("Request canceled");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return entity;
        }

    }
}
