using Blazored.LocalStorage;
using Blazored.Toast;
using Prilaza.BusinessEntityModel.Auth;
using Prilaza.Configuration.Model.Application;
using QuariTix.Model;
using QuariTix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;

namespace QuariTix.Layout;

public partial class WebLayout
{

}
