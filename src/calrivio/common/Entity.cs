/*
 * Empty type that EntityService.getEntity converts response objects into.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Script.Serialization;
using BranoRia.calrivio.common;

namespace BranoRia.calrivio.common
{
    internal class Entity{}
}
