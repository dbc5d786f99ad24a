/*
 * Renders a support page that loads a help index once, shows its categories and articles as cards,
 * and filters them by article title as the user types. Clicking an article either runs a named
 * action that opens the feedback or what's-new modal, or opens one shared article modal and then
 * fetches that article's body. The modal's header, body and footer fragments read the
 * selectedArticle, selectedCategory, articleContent and isArticleFallback fields at render time,
 * so OpenArticle sets them and then re-renders to change what the modal shows. Footer link buttons
 * close the modal and navigate, adding tab and tour query parameters when the link has them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;

namespace ValreFen.Components.Pages
{
    [Route("/support")]
    public class Support : ComponentBase
    {
        /// <summary>
        /// Scoped CSS attribute of this component
        /// </summary>
        private const string ScopeAttribute = "b-g7s8koks1t";

        [Inject]
        private HelpService HelpService { get; set; } = null!;

        [Inject]
        private LocalizationService L { get; set; } = null!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        /// <summary>
        /// Written on every keystroke by the input binding. A query that is whitespace-only or
        /// shorter than two characters leaves the category list unfiltered.
        /// </summary>
        private string searchQuery = "";
        private HelpArticle? selectedArticle;
        private HelpCategory? selectedCategory;
        /// <summary>
        /// Cleared when a new article opens, so the previous text never shows under a new header. A
        /// null or empty value renders an empty modal body.
        /// </summary>
        private string? articleContent;
        /// <summary>
        /// Set from the service result; when true, a notice is shown above the article text.
        /// </summary>
        private bool isArticleFallback;
        /// <summary>
        /// Starts true so the render that happens while OnInitializedAsync is still awaiting shows
        /// the spinner, not an empty page.
        /// </summary>
        private bool isLoading = true;
        /// <summary>
        /// If this stays null after loading, only the search and info boxes render, with no grid
        /// and no message.
        /// </summary>
        private HelpIndex? helpIndex;

        /// <summary>
        /// Ref to the article modal (base)
        /// </summary>
        private ModalBase<bool>? articleModal;

        /// <summary>
        /// Ref to the feedback modal
        /// </summary>
        private FeedbackModal? feedbackModal;

        /// <summary>
        /// Ref to the what's new modal
        /// </summary>
        private WhatsNewModal? whatsNewModal;

        /// <summary>
        /// Loading indicator for article content
        /// </summary>
        private bool isLoadingContent;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Puts the page title into the layout's "top-bar-left" section instead of rendering it
            // inside the page body.
            builder.OpenComponent<SectionContent>(0);
            builder.AddComponentParameter(1, "SectionName", "top-bar-left");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(topBar =>
            {
                topBar.OpenElement(3, "h1");
                // Every element gets the scope attribute so that the component's scoped CSS rules
                // match it.
                topBar.AddAttribute(4, ScopeAttribute);
                topBar.AddContent(5, L["Support_Title"]);
                topBar.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\r\n\r\n");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "support-page");
            builder.AddAttribute(9, ScopeAttribute);

            // Search box
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "support-search");
            builder.AddAttribute(12, ScopeAttribute);
            builder.AddMarkupContent(13, "<i class=\"mdi mdi-magnify\" b-g7s8koks1t></i>\r\n        ");
            builder.OpenElement(14, "input");
            builder.AddAttribute(15, "type", "text");
            builder.AddAttribute(16, "placeholder", L["Support_SearchPlaceholder"]);
            // Two-way binding: value shows searchQuery, and oninput writes it back on each
            // keystroke rather than on change, so filtering reruns for every character.
            builder.AddAttribute(17, "value", BindConverter.FormatValue(searchQuery));
            builder.AddAttribute(18, "oninput", EventCallback.Factory.CreateBinder(this, value => searchQuery = value!, searchQuery));
            // Tells the renderer that the preceding event handler updates "value", so the DOM
            // value and searchQuery stay in step while the user types.
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(19, ScopeAttribute);
            builder.CloseElement();
            // The clear button also appears for a whitespace-only query, even though that query
            // does not filter anything.
            if (!string.IsNullOrEmpty(searchQuery))
            {
                builder.OpenElement(20, "button");
                builder.AddAttribute(21, "class", "clear-search");
                builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearSearch));
                builder.AddAttribute(23, ScopeAttribute);
                builder.AddMarkupContent(24, "<i class=\"mdi mdi-close\" b-g7s8koks1t></i>");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(25, "\r\n\r\n    ");

            // Info box
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "info-box");
            builder.AddAttribute(28, ScopeAttribute);
            builder.AddMarkupContent(29, "<i class=\"mdi mdi-information-outline\" b-g7s8koks1t></i>\r\n        ");
            builder.OpenElement(30, "span");
            builder.AddAttribute(31, ScopeAttribute);
            builder.AddContent(32, L["Support_WorkInProgress"]);
            builder.CloseElement();
            builder.CloseElement();

            if (isLoading)
            {
                builder.AddMarkupContent(33, "<div class=\"loading-container\" b-g7s8koks1t><i class=\"mdi mdi-loading mdi-spin\" b-g7s8koks1t></i></div>");
            }
            else if (helpIndex != null)
            {
                // Recomputed on every render with no cache, so any change to searchQuery is
                // reflected the next time the page renders.
                var categories = GetFilteredCategories();
                var totalArticles = categories.Sum(c => c.Articles.Count);
                // Uses the same threshold as GetFilteredCategories. For example, "a" and "  "
                // count as not searching and show every category, while "ab" searches.
                var isSearching = !string.IsNullOrWhiteSpace(searchQuery) && searchQuery.Length >= 2;

                if (isSearching)
                {
                    if (totalArticles > 0)
                    {
                        builder.OpenElement(34, "div");
                        builder.AddAttribute(35, "class", "results-count");
                        builder.AddAttribute(36, ScopeAttribute);
                        // The localized string is a format pattern, and its first placeholder
                        // receives the matching-article count.
                        builder.AddContent(37, string.Format(L["Support_ResultsFound"], totalArticles));
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(38, "div");
                        builder.AddAttribute(39, "class", "no-results");
                        builder.AddAttribute(40, ScopeAttribute);
                        builder.AddMarkupContent(41, "<i class=\"mdi mdi-file-search-outline\" b-g7s8koks1t></i>\r\n                    ");
                        builder.OpenElement(42, "p");
                        builder.AddAttribute(43, ScopeAttribute);
                        builder.AddContent(44, string.Format(L["Support_NoResults"], searchQuery));
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }

                // The grid is hidden only when a search matched nothing. Without a search it
                // renders even if the index holds no articles.
                if (totalArticles > 0 || !isSearching)
                {
                    builder.OpenElement(45, "div");
                    builder.AddAttribute(46, "class", "category-grid");
                    builder.AddAttribute(47, ScopeAttribute);
                    foreach (var category in categories)
                    {
                        builder.OpenElement(48, "div");
                        builder.AddAttribute(49, "class", "category-card");
                        builder.AddAttribute(50, ScopeAttribute);

                        builder.OpenElement(51, "div");
                        builder.AddAttribute(52, "class", "card-header");
                        builder.AddAttribute(53, ScopeAttribute);
                        builder.OpenElement(54, "i");
                        builder.AddAttribute(55, "class", "mdi " + category.Icon);
                        builder.AddAttribute(56, ScopeAttribute);
                        builder.CloseElement();
                        builder.AddMarkupContent(57, "\r\n                            ");
                        builder.OpenElement(58, "span");
                        builder.AddAttribute(59, ScopeAttribute);
                        builder.AddContent(60, category.Name);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(61, "\r\n                        ");

                        builder.OpenElement(62, "div");
                        builder.AddAttribute(63, "class", "card-articles");
                        builder.AddAttribute(64, ScopeAttribute);
                        foreach (var article in category.Articles)
                        {
                            builder.OpenElement(65, "div");
                            builder.AddAttribute(66, "class", "article-item");
                            // C# foreach variables are per iteration, so each lambda keeps its own
                            // article and category, and clicking an item opens that item.
                            builder.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenArticle(article, category)));
                            builder.AddAttribute(68, ScopeAttribute);
                            builder.OpenElement(69, "i");
                            builder.AddAttribute(70, "class", "mdi " + article.Icon);
                            builder.AddAttribute(71, ScopeAttribute);
                            builder.CloseElement();
                            builder.AddMarkupContent(72, "\r\n                                    ");
                            builder.OpenElement(73, "span");
                            builder.AddAttribute(74, ScopeAttribute);
                            builder.AddContent(75, article.Title);
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        builder.CloseElement();

                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.AddMarkupContent(76, "\r\n\r\n\r\n");

            // Modals
            builder.OpenComponent<SectionContent>(77);
            builder.AddComponentParameter(78, "SectionName", "modal-root");
            builder.AddAttribute(79, "ChildContent", (RenderFragment)(modals =>
            {
                modals.OpenComponent<FeedbackModal>(80);
                // The reference is assigned when the component renders, so these fields are null
                // before the first render. HandleArticleAction checks for that.
                modals.AddComponentReferenceCapture(81, value => feedbackModal = (FeedbackModal)value);
                modals.CloseComponent();
                modals.AddMarkupContent(82, "\r\n");

                modals.OpenComponent<WhatsNewModal>(83);
                modals.AddComponentReferenceCapture(84, value => whatsNewModal = (WhatsNewModal)value);
                modals.CloseComponent();
                modals.AddMarkupContent(85, "\r\n");

                // A single modal instance serves every article. Changing the selected fields and
                // re-rendering swaps its header, body and footer.
                modals.OpenComponent<ModalBase<bool>>(86);
                modals.AddComponentParameter(87, "Style", "width: 900px;");
                modals.AddAttribute(88, "Header", (RenderFragment)(header =>
                {
                    header.OpenElement(89, "i");
                    // With no article selected this gives the class "mdi " and an empty title.
                    header.AddAttribute(90, "class", "mdi " + selectedArticle?.Icon);
                    header.AddAttribute(91, "style", "margin-right: 8px;");
                    header.AddAttribute(92, ScopeAttribute);
                    header.CloseElement();
                    header.AddMarkupContent(93, "\r\n        ");
                    header.AddContent(94, selectedArticle?.Title);
                }));
                modals.AddAttribute(95, "Body", (RenderFragment)(body =>
                {
                    // While content is loading, only the spinner is shown. The fallback notice and
                    // the text are skipped.
                    if (isLoadingContent)
                    {
                        body.AddMarkupContent(96, "<div class=\"loading-container\" b-g7s8koks1t><i class=\"mdi mdi-loading mdi-spin\" b-g7s8koks1t></i></div>");
                        return;
                    }

                    if (!string.IsNullOrEmpty(articleContent))
                    {
                        if (isArticleFallback)
                        {
                            body.OpenElement(97, "div");
                            body.AddAttribute(98, "class", "fallback-notice");
                            body.AddAttribute(99, ScopeAttribute);
                            body.AddMarkupContent(100, "<i class=\"mdi mdi-information-outline\" b-g7s8koks1t></i>\r\n                    ");
                            body.OpenElement(101, "span");
                            body.AddAttribute(102, ScopeAttribute);
                            body.AddContent(103, L["Support_FallbackNotice"]);
                            body.CloseElement();
                            body.CloseElement();
                        }

                        body.OpenElement(104, "div");
                        body.AddAttribute(105, "class", "article-text");
                        body.AddAttribute(106, ScopeAttribute);
                        // MarkupString makes the article content render as raw HTML rather than as
                        // encoded text.
                        body.AddContent(107, new MarkupString(articleContent));
                        body.CloseElement();
                    }
                }));
                modals.AddAttribute(108, "Footer", (RenderFragment)(footer =>
                {
                    // Article links take priority. Category links are used only when the article's
                    // Links is null, so an article with an empty list shows no footer even if its
                    // category has links.
                    var links = selectedArticle?.Links ?? selectedCategory?.Links;
                    if (links != null && links.Any())
                    {
                        footer.OpenElement(109, "div");
                        footer.AddAttribute(110, "class", "footer-links");
                        footer.AddAttribute(111, ScopeAttribute);
                        foreach (var link in links)
                        {
                            footer.OpenElement(112, "button");
                            footer.AddAttribute(113, "class", "btn btn-primary");
                            // Each button's lambda keeps its own link, as with the article items
                            // above.
                            footer.AddAttribute(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigateTo(link)));
                            footer.AddAttribute(115, ScopeAttribute);
                            footer.OpenElement(116, "i");
                            // Links without an icon fall back to the "mdi-arrow-right" class.
                            footer.AddAttribute(117, "class", "mdi " + (link.Icon ?? "mdi-arrow-right"));
                            footer.AddAttribute(118, ScopeAttribute);
                            footer.CloseElement();
                            footer.AddMarkupContent(119, "\r\n                        ");
                            footer.AddContent(120, link.Label);
                            footer.CloseElement();
                        }
                        footer.CloseElement();
                    }
                }));
                modals.AddComponentReferenceCapture(121, value => articleModal = (ModalBase<bool>)value);
                modals.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs once per component instance. The page renders while the await is pending, showing
        /// the spinner, and renders again after isLoading is cleared.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            isLoading = true;
            helpIndex = await HelpService.GetIndexAsync();
            isLoading = false;
        }

        /// <summary>
        /// Returns the index's own category list when no search applies. Otherwise it builds new
        /// category objects that hold only the articles whose title contains the query, ignoring
        /// case, and drops categories with no match. For example, the query "Set" keeps a
        /// category's "Settings" article, drops its "Export" article, and omits categories with no
        /// title containing "set".
        /// </summary>
        private List<HelpCategory> GetFilteredCategories()
        {
            if (helpIndex?.Categories == null)
            {
                // With no index or no categories, an empty list gives zero articles, which shows
                // the "no results" message when searching.
                return new List<HelpCategory>();
            }

            if (string.IsNullOrWhiteSpace(searchQuery) || searchQuery.Length < 2)
            {
                return helpIndex.Categories;
            }

            // Both the query and the titles are lowercased with the current culture so that the
            // comparison ignores case.
            var query = searchQuery.ToLower();
            var filtered = new List<HelpCategory>();

            foreach (var category in helpIndex.Categories)
            {
                var matchingArticles = category.Articles
                    .Where(a => a.Title.ToLower().Contains(query))
                    .ToList();

                if (matchingArticles.Any())
                {
                    // A new object is built so that the index's own categories keep their full
                    // article lists. Id, Name, Icon and the Links reference are carried over
                    // unchanged.
                    filtered.Add(new HelpCategory
                    {
                        Id = category.Id,
                        Name = category.Name,
                        Icon = category.Icon,
                        Articles = matchingArticles,
                        Links = category.Links
                    });
                }
            }

            return filtered;
        }

        /// <summary>
        /// Entry point for article clicks. An article with an Action never opens the article modal,
        /// and any File it has is not loaded.
        /// </summary>
        private async Task OpenArticle(HelpArticle article, HelpCategory category)
        {
            // If article has an action, handle it instead of opening a file
            if (!string.IsNullOrEmpty(article.Action))
            {
                await HandleArticleAction(article.Action);
                return;
            }

            selectedArticle = article;
            selectedCategory = category;
            // Reset before showing the modal so the spinner replaces the previous article's text
            // and fallback notice right away.
            articleContent = null;
            isArticleFallback = false;
            isLoadingContent = true;

            // Show modal first, then load content
            articleModal?.Show();

            // The result carries both the content and whether it is a fallback, and both are
            // copied into fields that the Body fragment reads.
            var result = await HelpService.GetArticleContentWithFallbackAsync(article.File);
            articleContent = result.Content;
            isArticleFallback = result.IsFallback;
            isLoadingContent = false;

            // Re-renders the page so the modal's Body fragment picks up the loaded content and the
            // spinner goes away.
            StateHasChanged();
        }

        /// <summary>
        /// Maps action strings to modal calls. An unknown action, or a modal reference that has not
        /// been captured, does nothing.
        /// </summary>
        private async Task HandleArticleAction(string action)
        {
            switch (action)
            {
                case "feedback":
                    if (feedbackModal != null)
                    {
                        await feedbackModal.Show(FeedbackModal.FeedbackType.Feedback);
                    }
                    break;

                case "feature-request":
                    // Falls back to a completed task so the await is valid when feedbackModal is
                    // null. This behaves the same as the null check used for "feedback".
                    await (feedbackModal?.Show(FeedbackModal.FeedbackType.FeatureRequest) ?? Task.CompletedTask);
                    break;

                case "bug":
                    await (feedbackModal?.Show(FeedbackModal.FeedbackType.Bug) ?? Task.CompletedTask);
                    break;

                case "whatsnew":
                    if (whatsNewModal != null)
                    {
                        await whatsNewModal.ShowAll();
                    }
                    break;
            }
        }

        /// <summary>
        /// After this returns, the click's event callback re-renders the page, and the empty query
        /// brings back the full, unfiltered category list.
        /// </summary>
        private void ClearSearch()
        {
            searchQuery = "";
        }

        /// <summary>
        /// Navigates to the specified link, closes the article modal first
        /// </summary>
        private async Task NavigateTo(HelpLink link)
        {
            // Link buttons exist only in the article modal's footer, so the reference has been
            // captured by the time this runs. The modal closes before navigation begins.
            await articleModal!.Close();

            // Build URL with optional query params
            var url = link.Url;
            // Collects the optional parameters in order, tab first and then tour. For example, Url
            // "/settings" with Tab "backup" and no TourId gives "/settings?tab=backup".
            var queryParams = new List<string>();

            if (!string.IsNullOrEmpty(link.Tab))
            {
                queryParams.Add($"tab={link.Tab}");
            }
            if (!string.IsNullOrEmpty(link.TourId))
            {
                queryParams.Add($"tour={link.TourId}");
            }

            // With neither Tab nor TourId set, the URL is used exactly as given, with no "?"
            // added.
            if (queryParams.Any())
            {
                url = $"{url}?{string.Join("&", queryParams)}";
            }

            // Goes through the app's NavigationManager to move to the built URL.
            NavigationManager.NavigateTo(url);
        }
    }
}
