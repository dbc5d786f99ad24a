using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace ValreFen.Components.Controls;
public class QuillEditorComponent : ComponentBase, IAsyncDisposable
{
    // Inyecta JS runtime
    [Inject] private IJSRuntime JS { get; set; } = default!;
    
    /// <summary>
    /// Each instance gets its own id by default, so several editors on one page do not share the
    /// same element.
    /// </summary>
    [Parameter] public string EditorId { get; set; } = $"quill-editor-{Guid.NewGuid():N}";
    [Parameter] public string InitialHtml { get; set; } = string.Empty;
    
    // Se dispara cuando cambia el contenido del editor
    [Parameter] public EventCallback<string> OnContentChanged { get; set; }
    
    [Parameter] public bool Minimal { get; set; }

    // Estilos para el razor
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? Style { get; set; }
    
    // Plantillas para el menú contextual
    [Parameter] public List<TemplateOption>? ContextMenuTemplates { get; set; }
    [Parameter] public EventCallback<(int templateId, int index)> OnTemplateInsertRequested { get; set; }
    
    // Espera a que el editor termine de inicializarse
    public Task WaitForInitAsync() => _tcs.Task;
    
    // Agrega la clase CSS adicional si se indicó una
    private string CssClass => string.IsNullOrWhiteSpace(Class) 
        ? "quill-editor" 
        : $"quill-editor {Class}";

    public ValueTask<bool> HasFocusAsync() =>
        JS.InvokeAsync<bool>("QuillInterop.hasFocus", EditorId);

    // Se completa cuando el editor termina de inicializarse
    private readonly TaskCompletionSource _tcs = new();
    
    // Variable para el dotnetReference
    private DotNetObjectReference<QuillEditorComponent>? dotNetRef;
    private bool _isQuillInitialized = false;
    private bool _isContextMenuInitialized = false;
    // Controla las actualizaciones en lo borrado y insertado de texto para no repetir la data en el Quill.
    private bool _suppressNext = false;
    
    // Guarda la copia solo html de el contenido para comparar
    private string _internalHtml = string.Empty;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Initialization runs only once; the element with EditorId must already exist in the DOM,
        // which is only guaranteed after the first render.
        if (!firstRender) return;

        // Paso la referencia al DotNetObjectReference del razor para que JS pueda invocar los métodos JSInvokable del componente.
        dotNetRef = DotNetObjectReference.Create(this);

        if (!Minimal)
        {
            await JS.InvokeVoidAsync("QuillInterop.init", EditorId, InitialHtml, dotNetRef, true);
        }
        else
        {
            await JS.InvokeVoidAsync("QuillInterop.init", EditorId, InitialHtml, dotNetRef, false);
        }
        
        // The flag keeps the menu from being set up twice when InitContextMenuAsync ran first or
        // is called later.
        if (ContextMenuTemplates?.Any() is true && !_isContextMenuInitialized)
        {
            // Mapea nuestro array de plantillas a objetos { id, name } para el archivo .js (una tupla
            // llegaría vacía: el serializador de JS interop no escribe campos).
            var templatesArray = ContextMenuTemplates
                .Select(t => new { id = t.Id, name = t.Name })
                .ToArray();

            await JS.InvokeVoidAsync("QuillInterop.initContextMenu", EditorId, dotNetRef, templatesArray);
            _isContextMenuInitialized = true;
        }

        _isQuillInitialized = true;

        // Until the editor reports an edit, GetContent returns the starting HTML as given, not the
        // editor's normalized version.
        _internalHtml = InitialHtml;
        
        // TrySetResult keeps a second completion from throwing; awaiters of WaitForInitAsync
        // resume only after init and any context menu setup finished.
        _tcs.TrySetResult();
    }

    // Reemplaza el contenido del editor sin disparar OnContentChanged en la siguiente actualización.
    public async Task SetContentAsync(string html)
    {
        // The cached copy is updated before the JS call, so GetContent returns the new value even
        // while the editor is still applying it.
        _internalHtml = html;
        _suppressNext = true;

        if (Minimal)
        {
            // Para minimal no acepta etiquetas
            await JS.InvokeVoidAsync("QuillInterop.setTextContent", EditorId, html);
        }
        else
        {
            await JS.InvokeVoidAsync("QuillInterop.setHtml", EditorId, html);
        }
    }

    // Inicializa el menú contextual solo si el editor ya está listo y aún no se hizo
    public async Task InitContextMenuAsync(List<TemplateOption> templates)
    {
        // Calls made before the first render finishes are ignored, not queued; the caller must
        // wait for WaitForInitAsync first.
        if (!_isQuillInitialized || _isContextMenuInitialized || templates == null || !templates.Any())
        {
            return;
        }
        var templatesArray = templates.Select(t => new { id = t.Id, name = t.Name }).ToArray();
        await JS.InvokeVoidAsync("QuillInterop.initContextMenu", EditorId, dotNetRef, templatesArray);
        _isContextMenuInitialized = true;
        
    }

    // Es requerido usar JSInvokable para que JS pueda notificar a .net la plantilla seleccionada
    [JSInvokable]
    public async Task OnTemplateSelected(int templateId, int index)
    {
        await OnTemplateInsertRequested.InvokeAsync((templateId, index));
    }
    
    
    // Para inyectar un html en la posición indicada del editor
    public ValueTask InsertHtmlAtAsync(string html, int index)
    {
        return JS.InvokeVoidAsync("QuillInterop.insertHtmlAt", EditorId, html, index);
    }

    // Método Invocable por JS cuando se ejecuta el evento updateContent desde JS
    [JSInvokable]
    public async Task UpdateContent(string newHtml)
    {
        // A programmatic SetContentAsync sets this flag so the editor's echo of that change is
        // swallowed once instead of being reported as a user edit; any other update arriving first
        // consumes the flag instead.
        if (_suppressNext)
        {
            _suppressNext = false;
            return;
        }

        // Skips notifications when the editor reports the same HTML already held, so parents are
        // not re-notified for no-op updates.
        if (_internalHtml == newHtml)
        {
            return;
        }

        _internalHtml = newHtml;

        await OnContentChanged.InvokeAsync(newHtml);
    }

    /// <summary>
    /// Returns the cached HTML, not a live read from the editor, so it can lag until the next
    /// update arrives.
    /// </summary>
    public string GetContent()
    {
        // Devuelve la variable seted anteriormente
        return _internalHtml;
    }
    
    // Devuelve el html del editor preparado para email
    public ValueTask<string> GetHtmlForEmailAsync()
    {
        return JS.InvokeAsync<string>(
            "QuillInterop.extractHtmlForEmail", 
            EditorId);
    }

    // Devuelve el texto del editor con las variables como placeholders
    public ValueTask<string> GetContentWithPlaceholdersAsync()
    {
        return JS.InvokeAsync<string>(
            "QuillInterop.extractTextWithPlaceholders", 
            EditorId);
    }
    
    // Inserta variables desde "Minimal", en la posición del cursor y directamente la variable que se le pasa estática en el nombre.
    public ValueTask InsertTextSmartAsync(string variableName)
    {
        return JS.InvokeVoidAsync(
            "QuillInterop.insertVariableSmart", 
            EditorId,  
            variableName);
    }
    
    public async ValueTask DisposeAsync()
    {
        // The destroy call is skipped when init never completed, since there is no editor to tear
        // down.
        if (_isQuillInitialized)
        {
            await JS.InvokeVoidAsync("QuillInterop.destroy", EditorId);
        }

        // Releasing the reference stops JS from calling back into this disposed component.
        dotNetRef?.Dispose();
    }

    /// <summary>
    /// Only Id and Name are sent to JS for the context menu entries.
    /// </summary>
    public class TemplateOption
    {
        public int Id { get; set; }
        public string Name { get; set; } = "";
    }
    
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Genera el HTML del editor sin necesidad de Razor
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", EditorId);
        builder.AddAttribute(2, "class", CssClass);
        builder.AddAttribute(3, "style", Style);
        // This scoped CSS attribute must match the one the component's stylesheet is compiled
        // with, or its styles will not apply.
        builder.AddAttribute(4, "b-h7wti2vr1g");
        builder.CloseElement();
    }
}
