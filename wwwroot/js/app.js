// The functions the Razor components call through IJSRuntime, and the callbacks into their
// [JSInvokable] methods. Third-party libraries (Quill, Chart.js, Sortable) are loaded before the
// components call into them; this file only needs them when a function uses them.
(function () {
    'use strict';
    const byId = (id) => (typeof id === 'string' ? document.getElementById(id) : id);
    const clamp = (v, lo, hi) => Math.max(lo, Math.min(hi, v));
    const pad2 = (n) => String(n).padStart(2, '0');
    const call = (ref, method, ...args) => ref ? ref.invokeMethodAsync(method, ...args).catch((e) => console.warn(method, e)) : undefined;

    // ------------------------------------------------------------------ theme and device settings
    const themeQuery = window.matchMedia ? window.matchMedia('(prefers-color-scheme: dark)') : null;
    let themeMode = 'system';
    function applyTheme() {
        const dark = themeMode === 'dark' || (themeMode === 'system' && themeQuery && themeQuery.matches);
        document.documentElement.setAttribute('data-theme', dark ? 'dark' : 'light');
    }
    window.Theme = {
        set(mode) { themeMode = mode || 'system'; applyTheme(); },
        applyStoredOr(fallback) { window.Theme.set(localStorage.getItem('themeMode') || fallback); }
    };
    if (themeQuery && themeQuery.addEventListener) themeQuery.addEventListener('change', applyTheme);

    window.DeviceSettings = {
        load() { const v = parseInt(localStorage.getItem('fontSize'), 10); return isNaN(v) ? 100 : clamp(v, 75, 150); },
        apply(size) {
            const v = clamp(parseInt(size, 10) || 100, 75, 150);
            document.documentElement.style.fontSize = v + '%';
            localStorage.setItem('fontSize', String(v));
            return v;
        }
    };
    try { window.Theme.applyStoredOr('system'); window.DeviceSettings.apply(window.DeviceSettings.load()); } catch (e) { /* storage unavailable */ }

    // ------------------------------------------------------------------ toasts and tooltips
    window.ShowToast = function (title, message, type) {
        let box = document.querySelector('.toast-container');
        if (!box) { box = document.createElement('div'); box.className = 'toast-container'; document.body.appendChild(box); }
        const t = document.createElement('div');
        t.className = 'toast toast-' + (type || 'info');
        t.setAttribute('role', 'status');
        const h = document.createElement('div'); h.className = 'toast-title'; h.textContent = title || '';
        const m = document.createElement('div'); m.className = 'toast-message'; m.textContent = message || '';
        t.append(h, m);
        const remove = () => t.remove();
        t.addEventListener('click', remove);
        box.appendChild(t);
        setTimeout(remove, type === 'error' ? 6000 : 4000);
    };

    function showBubble(html, x, y, isHtml) {
        let tip = document.querySelector('body > .tx-tooltip.floating');
        if (!tip) { tip = document.createElement('div'); tip.className = 'tx-tooltip floating'; document.body.appendChild(tip); }
        if (isHtml) tip.innerHTML = html; else tip.textContent = html;
        tip.style.display = 'block';
        const r = tip.getBoundingClientRect();
        tip.style.left = clamp(x + 12, 4, window.innerWidth - r.width - 4) + 'px';
        tip.style.top = (y + 12 + r.height > window.innerHeight ? y - r.height - 8 : y + 12) + 'px';
        return tip;
    }
    window.ShowTooltip = function (iconId, message) {
        const el = byId(iconId);
        const r = el ? el.getBoundingClientRect() : { left: window.innerWidth / 2, bottom: 40 };
        const tip = showBubble(message, r.left, r.bottom - 8, false);
        const hide = () => { tip.style.display = 'none'; document.removeEventListener('click', hide, true); };
        setTimeout(() => document.addEventListener('click', hide, true), 0);
        setTimeout(hide, 4000);
    };

    window.focusElementById = function (id) {
        let el = byId(id);
        if (!el) return;
        // The id may sit on a field's wrapper rather than on the input itself.
        if (!el.matches('input, textarea, select, button, [tabindex], [contenteditable]')) el = el.querySelector('input, textarea, select') || el;
        el.focus();
        if (typeof el.select === 'function') el.select();
    };

    // ------------------------------------------------------------------ guided tour
    window.tourScrollToElement = function (selector) {
        const el = document.querySelector(selector);
        if (el) el.scrollIntoView({ behavior: 'smooth', block: 'center', inline: 'nearest' });
    };
    window.tourGetElementRect = function (selector) {
        const el = document.querySelector(selector);
        if (!el) return { x: 0, y: 0, width: 0, height: 0 };
        const r = el.getBoundingClientRect();
        return { x: r.left, y: r.top, width: r.width, height: r.height };
    };

    // ------------------------------------------------------------------ infinite scroll
    const sentinels = new Map();
    window.infiniteScroll = {
        observe(elementId, ref, method, rootMargin, tries) {
            window.infiniteScroll.unobserve(elementId);
            const el = byId(elementId);
            if (!el) {
                // The sentinel may be rendered a moment later (its tab opens after the call).
                if ((tries || 0) < 20) sentinels.set(elementId, { timer: setTimeout(() => window.infiniteScroll.observe(elementId, ref, method, rootMargin, (tries || 0) + 1), 250) });
                return;
            }
            const io = new IntersectionObserver((entries) => {
                if (entries.some((e) => e.isIntersecting)) call(ref, method, elementId);
            }, { rootMargin: rootMargin || '0px' });
            io.observe(el);
            sentinels.set(elementId, { io });
        },
        unobserve(elementId) {
            const s = sentinels.get(elementId);
            if (!s) return;
            if (s.io) s.io.disconnect();
            if (s.timer) clearTimeout(s.timer);
            sentinels.delete(elementId);
        }
    };

    // ------------------------------------------------------------------ dashboard
    const charts = {};
    const palette = ['#2e7d32', '#1976d2', '#f57c00', '#8e24aa', '#c62828', '#00838f'];
    const cssVar = (name, fallback) => getComputedStyle(document.documentElement).getPropertyValue(name).trim() || fallback;
    window.setChartData = function (name, labels, datasets, extra) {
        const canvas = byId('chart-' + name);
        if (!canvas || typeof Chart === 'undefined') return;
        // The fourth argument is either the compare period's labels or chart options.
        const compareLabels = Array.isArray(extra) ? extra : null;
        const options = extra && !Array.isArray(extra) ? extra : {};
        let ci = 0, i = 0;
        const sets = (datasets || []).map((d) => {
            const color = palette[(d.isCompare ? ci++ : i++) % palette.length];
            const s = Object.assign({ backgroundColor: d.isCompare ? color + '55' : color, borderColor: color }, d);
            if (d.isCompare) { s.borderDash = [4, 4]; s.stack = 'compare'; delete s.isCompare; } else if (compareLabels) s.stack = 'current';
            return s;
        });
        const totalLabel = (byId('l10n-dashboard') || { dataset: {} }).dataset.total || 'Total';
        const cfg = {
            type: 'bar',
            data: { labels: labels || [], datasets: sets },
            options: Object.assign({
                responsive: true, maintainAspectRatio: false, animation: { duration: 300 },
                scales: { x: { stacked: !options.scales }, y: { stacked: !options.scales, beginAtZero: true } },
                plugins: {
                    legend: { labels: { color: cssVar('--text-color', '#333') } },
                    tooltip: {
                        callbacks: {
                            title: (items) => items.length && compareLabels && items[0].dataset.stack === 'compare'
                                ? (compareLabels[items[0].dataIndex] || '') : (items.length ? items[0].label : ''),
                            footer: (items) => totalLabel + ': ' + items.reduce((a, it) => a + (Number(it.raw) || 0), 0)
                        }
                    }
                }
            }, options)
        };
        if (charts[name]) charts[name].destroy();
        charts[name] = new Chart(canvas, cfg);
    };
    window.updateGuestMixChart = function (walkin, online, local) {
        const canvas = byId('chart-guestmix');
        if (!canvas || typeof Chart === 'undefined') return;
        const data = [walkin || 0, online || 0, local || 0];
        const colors = ['walkin', 'online', 'local'].map((c, k) => {
            const dot = document.querySelector('.dot.' + c);
            return dot ? getComputedStyle(dot).backgroundColor : palette[k];
        });
        if (charts.guestmix) { charts.guestmix.data.datasets[0].data = data; charts.guestmix.update(); return; }
        charts.guestmix = new Chart(canvas, {
            type: 'doughnut',
            data: { labels: ['Walk-In', 'Online', 'Lokal'], datasets: [{ data, backgroundColor: colors, borderWidth: 0 }] },
            options: { responsive: false, cutout: '65%', plugins: { legend: { display: false } } }
        });
    };
    const shownValues = {};
    window.resetDashboardAnimations = function () { Object.keys(shownValues).forEach((k) => delete shownValues[k]); };
    window.initDashboardAnimations = function () {
        document.querySelectorAll('[data-animate][data-value]').forEach((el) => {
            const key = el.dataset.animate, to = parseFloat(el.dataset.value);
            if (isNaN(to)) return;
            const from = shownValues[key] === undefined ? 0 : shownValues[key];
            shownValues[key] = to;
            if (from === to) { el.textContent = el.dataset.value; return; }
            const t0 = performance.now(), dur = 600;
            const step = (now) => {
                const p = Math.min(1, (now - t0) / dur);
                el.textContent = String(Math.round(from + (to - from) * p));
                if (p < 1 && shownValues[key] === to) requestAnimationFrame(step);
            };
            requestAnimationFrame(step);
        });
    };

    // ------------------------------------------------------------------ SortableList
    const sortables = new Map();
    window.SortableListInterop = {
        init(id, handle, ref) {
            const element = byId(id);
            if (!element || typeof Sortable === 'undefined') return;
            window.SortableListInterop.destroy(id);
            const opts = { animation: 150 };
            if (handle) opts.handle = handle;
            opts.onEnd = (evt) => {
                if (evt.oldIndex === evt.newIndex) return;
                // Put the element back: Blazor owns the DOM and re-renders the new order itself.
                const item = evt.item, parent = evt.from;
                parent.removeChild(item);
                parent.insertBefore(item, parent.children[evt.oldIndex] || null);
                call(ref, 'OnUpdateJS', evt.oldIndex, evt.newIndex);
            };
            sortables.set(id, Sortable.create(element, opts));
        },
        destroy(id) {
            const s = sortables.get(id);
            if (s) { s.destroy(); sortables.delete(id); }
        }
    };

    // ------------------------------------------------------------------ opening-hours timelines
    const timelines = new Map();
    const toMin = (t) => { const m = /^(\d{1,2}):(\d{2})/.exec(t || ''); return m ? (+m[1]) * 60 + (+m[2]) : null; };
    const toTime = (min) => (min >= 1440 ? '23:59' : pad2(Math.floor(min / 60)) + ':' + pad2(min % 60));
    window.TimelineDrag = {
        init(containerId, ref, startHour, endHour) {
            window.TimelineDrag.dispose(containerId);
            const root = byId(containerId);
            if (!root) return;
            const span = (endHour - startHour) * 60, base = startHour * 60, snap = 15;
            let drag = null;
            const down = (e) => {
                const block = e.target.closest('.oh-timeline-block');
                if (!block || !root.contains(block) || e.button > 0) return;
                const bar = block.parentElement;
                const vertical = /top\s*:/.test(block.getAttribute('style') || '');
                let times = (block.getAttribute('title') || '').match(/\d{1,2}:\d{2}/g) || [];
                if (times.length < 2) times = block.textContent.match(/\d{1,2}:\d{2}/g) || [];
                const closeEl = block.querySelector('.oh-close-time');
                const closeT = closeEl && (closeEl.getAttribute('title') || '').match(/\d{1,2}:\d{2}\s*$/);
                const h = e.target.classList;
                drag = {
                    block, bar, vertical, x: e.clientX, y: e.clientY, moved: false,
                    mode: h.contains('oh-resize-start') || h.contains('oh-resize-top') ? 'start'
                        : h.contains('oh-resize-end') || h.contains('oh-resize-bottom') ? 'end' : 'move',
                    start: toMin(times[0]), end: toMin(times[1]), close: closeT ? toMin(closeT[0]) : null,
                    style: block.getAttribute('style'), copy: e.ctrlKey || e.altKey
                };
                if (drag.start === null || drag.end === null) drag = null;
            };
            const compute = (e, drag) => {
                const r = drag.bar.getBoundingClientRect();
                const px = drag.vertical ? e.clientY - drag.y : e.clientX - drag.x;
                const size = drag.vertical ? r.height : r.width;
                const delta = Math.round((px / size) * span / snap) * snap;
                let s = drag.start, en = drag.end;
                if (drag.mode === 'move') { const len = en - s; s = clamp(s + delta, base, base + span - len); en = s + len; }
                else if (drag.mode === 'start') s = clamp(s + delta, base, en - snap);
                else en = clamp(en + delta, s + snap, base + span);
                return { s, en };
            };
            const move = (e) => {
                if (!drag) return;
                if (!drag.moved && Math.abs(e.clientX - drag.x) + Math.abs(e.clientY - drag.y) < 4) return;
                drag.moved = true;
                e.preventDefault();
                const { s, en } = compute(e, drag);
                const a = ((s - base) / span * 100).toFixed(2) + '%', b = ((en - s) / span * 100).toFixed(2) + '%';
                drag.block.classList.add('dragging');
                if (drag.vertical) { drag.block.style.top = a; drag.block.style.height = b; } else { drag.block.style.left = a; drag.block.style.width = b; }
                const del = byId(containerId + '-delete');
                if (del) del.classList.toggle('active', overDelete(e));
            };
            const overDelete = (e) => {
                const del = byId(containerId + '-delete');
                if (!del) return false;
                const r = del.getBoundingClientRect();
                return e.clientX >= r.left && e.clientX <= r.right && e.clientY >= r.top && e.clientY <= r.bottom;
            };
            const up = (e) => {
                if (!drag) return;
                const d = drag; drag = null;
                if (!d.moved) return;
                // The component re-renders the block from its own data; undo the live preview.
                d.block.setAttribute('style', d.style);
                d.block.classList.remove('dragging');
                const del = byId(containerId + '-delete');
                if (del) del.classList.remove('active');
                // The click that follows a drag must not select the block or add an entry.
                const stop = (ev) => { ev.stopPropagation(); ev.preventDefault(); };
                window.addEventListener('click', stop, { capture: true, once: true });
                setTimeout(() => window.removeEventListener('click', stop, true), 50);
                const key = d.block.dataset.entryKey;
                if (overDelete(e)) { call(ref, 'OnEntryDeleted', key); return; }
                const { s, en } = compute(e, d);
                const close = d.close !== null ? toTime(clamp(d.close + (d.mode === 'move' ? s - d.start : 0), en, 1439)) : '';
                // Dropped over another day: copy the entry there.
                const target = document.elementFromPoint(e.clientX, e.clientY);
                const targetBar = target && target.closest('.oh-timeline-bar, .oh-day-bar');
                const dayOf = (b) => {
                    if (!b) return null;
                    if (b.dataset.weekday) return parseInt(b.dataset.weekday, 10);
                    const row = b.closest('[id^="day-"]');
                    return row ? parseInt(row.id.slice(4), 10) : null;
                };
                const targetDay = dayOf(targetBar);
                if (d.mode === 'move' && targetBar && root.contains(targetBar) && targetDay !== null && !isNaN(targetDay) && (targetBar !== d.bar || d.copy))
                    call(ref, 'OnEntryCopied', key, targetDay, toTime(s), toTime(en), close);
                else
                    call(ref, 'OnEntryDragged', key, toTime(s), toTime(en), close);
            };
            root.addEventListener('pointerdown', down);
            window.addEventListener('pointermove', move);
            window.addEventListener('pointerup', up);
            timelines.set(containerId, () => {
                root.removeEventListener('pointerdown', down);
                window.removeEventListener('pointermove', move);
                window.removeEventListener('pointerup', up);
            });
        },
        dispose(containerId) {
            const off = timelines.get(containerId);
            if (off) { off(); timelines.delete(containerId); }
        }
    };

    // ------------------------------------------------------------------ place card editor
    window.PlaceCardEditor = {
        init(card, ref, scale) {
            if (!card || card._pcInit) return;
            card._pcInit = true;
            let drag = null;
            card.addEventListener('pointerdown', (e) => {
                const el = e.target.closest('.pc-element');
                if (!el || e.button > 0) return;
                drag = { el, y: e.clientY, top: el.offsetTop, style: el.getAttribute('style'), moved: false };
            });
            window.addEventListener('pointermove', (e) => {
                if (!drag) return;
                if (!drag.moved && Math.abs(e.clientY - drag.y) < 3) return;
                drag.moved = true;
                drag.el.style.top = clamp(drag.top + e.clientY - drag.y, 0, card.clientHeight) + 'px';
            });
            window.addEventListener('pointerup', () => {
                if (!drag) return;
                const d = drag; drag = null;
                if (!d.moved) return;
                const px = parseFloat(d.el.style.top) || 0;
                d.el.setAttribute('style', d.style);
                call(ref, 'OnElementDragged', d.el.dataset.key, Math.round(px / (scale || 1) * 2) / 2);
            });
        }
    };

    // ------------------------------------------------------------------ Quill editors
    const editors = new Map();
    const templateList = (templates) => (templates || []).map((t) => Array.isArray(t)
        ? { id: t[0], name: t[1] }
        : { id: t.id ?? t.Id, name: t.name ?? t.Name ?? '' }).filter((t) => t.id !== undefined && t.id !== null);
    // A small menu at the pointer, listing templates; choose(id) runs on a click.
    function templateMenu(e, templates, choose) {
        e.preventDefault();
        document.querySelectorAll('.contextmenu.template-menu').forEach((m) => m.remove());
        const menu = document.createElement('div');
        menu.className = 'contextmenu template-menu';
        menu.style.cssText = 'position:fixed;display:block;';
        templates.forEach((t) => {
            const item = document.createElement('div');
            item.className = 'contextmenu-item';
            item.textContent = t.name;
            item.addEventListener('mousedown', (ev) => { ev.preventDefault(); close(); choose(t.id); });
            menu.appendChild(item);
        });
        const close = () => { menu.remove(); document.removeEventListener('mousedown', outside, true); };
        const outside = (ev) => { if (!menu.contains(ev.target)) close(); };
        document.body.appendChild(menu);
        window.TxUiHelper.placeContextMenu(menu, e.clientX, e.clientY, {});
        document.addEventListener('mousedown', outside, true);
    }
    window.QuillInterop = {
        init(editorId, html, ref, full) {
            const el = byId(editorId);
            if (!el || typeof Quill === 'undefined') return;
            window.QuillInterop.destroy(editorId);
            const q = new Quill(el, {
                theme: 'snow',
                modules: {
                    toolbar: full ? [[{ header: [1, 2, 3, false] }], ['bold', 'italic', 'underline'], [{ color: [] }],
                        [{ list: 'ordered' }, { list: 'bullet' }], [{ align: [] }], ['link'], ['clean']] : false
                }
            });
            const tb = q.getModule('toolbar');
            const state = { q, el, ref, full, timer: 0, toolbar: tb && tb.container };
            editors.set(editorId, state);
            if (html) { if (full) q.clipboard.dangerouslyPasteHTML(html, 'silent'); else q.setText(html, 'silent'); }
            q.on('text-change', () => {
                clearTimeout(state.timer);
                state.timer = setTimeout(() => call(ref, 'UpdateContent', full ? window.QuillInterop.extractHtmlForEmail(editorId) : window.QuillInterop.extractTextWithPlaceholders(editorId)), 250);
            });
        },
        destroy(editorId) {
            const s = editors.get(editorId);
            if (!s) return;
            clearTimeout(s.timer);
            if (s.toolbar) s.toolbar.remove();
            editors.delete(editorId);
        },
        setHtml(editorId, html) {
            const s = editors.get(editorId);
            if (!s) return;
            s.q.setContents([], 'silent');
            s.q.clipboard.dangerouslyPasteHTML(0, html || '', 'user');
        },
        setTextContent(editorId, text) { const s = editors.get(editorId); if (s) s.q.setText(text || '', 'user'); },
        insertHtmlAt(editorId, html, index) {
            const s = editors.get(editorId);
            if (!s) return;
            const at = clamp(index ?? s.q.getLength() - 1, 0, Math.max(0, s.q.getLength() - 1));
            s.q.clipboard.dangerouslyPasteHTML(at, html || '', 'user');
        },
        hasFocus(editorId) { const s = editors.get(editorId); return !!(s && s.q.hasFocus()); },
        extractHtmlForEmail(editorId) {
            const s = editors.get(editorId);
            if (!s) return '';
            return s.q.getLength() <= 1 ? '' : s.q.root.innerHTML;
        },
        extractTextWithPlaceholders(editorId) {
            const s = editors.get(editorId);
            return s ? s.q.getText().replace(/\n$/, '') : '';
        },
        insertVariableSmart(editorId, name) {
            const s = editors.get(editorId);
            if (!s) return;
            const range = s.q.getSelection(true) || { index: s.q.getLength() - 1, length: 0 };
            if (range.length) s.q.deleteText(range.index, range.length, 'user');
            const before = range.index > 0 ? s.q.getText(range.index - 1, 1) : ' ';
            const text = (/\s/.test(before) ? '' : ' ') + name;
            s.q.insertText(range.index, text, 'user');
            s.q.setSelection(range.index + text.length, 0, 'silent');
        },
        initContextMenu(editorId, ref, templates) {
            const s = editors.get(editorId);
            const list = templateList(templates);
            if (!s || !list.length) return;
            s.q.root.addEventListener('contextmenu', (e) => {
                const range = s.q.getSelection(true);
                const index = range ? range.index : s.q.getLength() - 1;
                templateMenu(e, list, (id) => call(ref, 'OnTemplateSelected', id, index));
            });
        },
        initTextareaContextMenu(textareaId, ref, templates) {
            const ta = byId(textareaId);
            const list = templateList(templates);
            if (!ta || !list.length) return;
            if (ta._tplMenu) ta.removeEventListener('contextmenu', ta._tplMenu);
            ta._tplMenu = (e) => {
                const index = ta.selectionStart ?? ta.value.length;
                // The two modals that use this name their callback differently.
                templateMenu(e, list, (id) => ref.invokeMethodAsync('OnSmsTemplateInsert', id, index)
                    .catch(() => call(ref, 'OnSmsTemplateSelected', id, index)));
            };
            ta.addEventListener('contextmenu', ta._tplMenu);
        }
    };

    // ------------------------------------------------------------------ TxUiHelper
    const fitters = new Map(), navs = new Map(), anchors = new Map(), resizeObs = new WeakMap();
    const richSel = new Map();
    function notifyRich(id) {
        const s = richSel.get(id), el = byId(id);
        if (!s || !el) return;
        clearTimeout(s.timer);
        s.timer = setTimeout(() => call(s.ref, 'OnRichTextChanged', el.innerHTML), 200);
    }
    function restoreRich(id) {
        const el = byId(id), s = richSel.get(id);
        if (!el) return null;
        el.focus();
        if (s && s.range) { const sel = window.getSelection(); sel.removeAllRanges(); sel.addRange(s.range); }
        return el;
    }
    document.addEventListener('selectionchange', () => {
        const sel = window.getSelection();
        if (!sel || !sel.rangeCount) return;
        const node = sel.anchorNode;
        richSel.forEach((s, id) => { const el = byId(id); if (el && node && el.contains(node)) s.range = sel.getRangeAt(0).cloneRange(); });
    });

    function searchItems(list) {
        const items = list.querySelectorAll('.tx-search-item');
        return Array.from(items.length ? items : list.querySelectorAll('tr, li, [role=option]'));
    }
    function setActive(list, index) {
        const items = searchItems(list);
        if (!items.length) return;
        items.forEach((it) => it.classList.remove('active'));
        const it = items[clamp(index, 0, items.length - 1)];
        it.classList.add('active');
        it.scrollIntoView({ block: 'nearest' });
    }

    const TxUiHelper = window.TxUiHelper = {
        // Prints a whole HTML document through a hidden frame.
        printHtml(html) {
            const frame = document.createElement('iframe');
            frame.style.cssText = 'position:fixed;top:-10000px;left:-10000px;width:210mm;height:297mm;';
            document.body.appendChild(frame);
            const doc = frame.contentDocument || frame.contentWindow.document;
            doc.open(); doc.write(html); doc.close();
            setTimeout(() => { frame.contentWindow.focus(); frame.contentWindow.print(); setTimeout(() => frame.remove(), 1000); }, 250);
        },
        scrollToIdInstant(id, block) {
            const el = byId(id);
            if (el) el.scrollIntoView({ block: block || 'nearest', inline: 'nearest', behavior: 'instant' });
        },
        // Places the popup under the anchor (above when there is no room), within the viewport.
        place(anchorId, popupId, opts) {
            const pop = byId(popupId);
            if (!pop) return;
            const o = Object.assign({ offset: 6, margin: 8, minWidth: 160 }, opts || {});
            const anchor = anchorId ? byId(anchorId) : null;
            pop.style.position = 'fixed';
            const vw = window.innerWidth, vh = window.innerHeight;
            if (!anchor) {
                pop.style.left = Math.max(o.margin, (vw - pop.offsetWidth) / 2) + 'px';
                pop.style.top = Math.max(o.margin, (vh - pop.offsetHeight) / 3) + 'px';
                return;
            }
            const a = anchor.getBoundingClientRect();
            let width = Math.max(a.width, o.minWidth);
            if (o.maxWidth) width = Math.min(width, Math.max(o.maxWidth, a.width));
            width = Math.min(width, vw - 2 * o.margin);
            pop.style.minWidth = width + 'px';
            pop.style.maxWidth = (vw - 2 * o.margin) + 'px';
            const h = Math.min(pop.offsetHeight, o.maxHeight || Infinity);
            const below = vh - a.bottom - o.offset - o.margin, above = a.top - o.offset - o.margin;
            const top = below >= Math.min(h, 200) || below >= above ? a.bottom + o.offset : Math.max(o.margin, a.top - o.offset - h);
            pop.style.top = top + 'px';
            pop.style.left = clamp(a.left, o.margin, Math.max(o.margin, vw - pop.offsetWidth - o.margin)) + 'px';
        },
        // Limits a scrollable list to the space left below its top edge.
        fitScrollableToViewport(listId, opts) {
            const list = byId(listId);
            if (!list) return;
            const o = Object.assign({ minHeight: 90, maxHeight: 400 }, opts || {});
            const margin = o.marginBottom ?? o.margin ?? 12;
            const room = window.innerHeight - list.getBoundingClientRect().top - margin;
            list.style.maxHeight = clamp(room, o.minHeight, o.maxHeight) + 'px';
            list.style.overflowY = 'auto';
            if (o.center) {
                const sel = list.querySelector('.selected');
                if (sel) list.scrollTo({ top: sel.offsetTop - (list.clientHeight - sel.offsetHeight) / 2, behavior: o.smooth ? 'smooth' : 'instant' });
            }
        },
        autoFitStart(listId, opts) {
            TxUiHelper.autoFitStop(listId);
            const o = Object.assign({}, opts || {}, { center: false });
            const fit = () => TxUiHelper.fitScrollableToViewport(listId, o);
            window.addEventListener('resize', fit);
            window.addEventListener('scroll', fit, true);
            let ro = null;
            const list = byId(listId);
            if (o.observeContent !== false && list && window.ResizeObserver) { ro = new ResizeObserver(fit); ro.observe(list); }
            fitters.set(listId, () => { window.removeEventListener('resize', fit); window.removeEventListener('scroll', fit, true); if (ro) ro.disconnect(); });
        },
        autoFitStop(listId) { const off = fitters.get(listId); if (off) { off(); fitters.delete(listId); } },
        placeContextMenu(menuId, x, y, opts) {
            const menu = byId(menuId);
            if (!menu) return;
            const o = Object.assign({ paddingTop: 8, paddingRight: 4, paddingBottom: 4 }, opts || {});
            const w = menu.offsetWidth, h = menu.offsetHeight, vw = window.innerWidth, vh = window.innerHeight;
            let left = x + w + o.paddingRight > vw ? x - w : x;
            let top = y + h + o.paddingBottom > vh ? y - h : y;
            menu.style.left = clamp(left, 0, Math.max(0, vw - w - o.paddingRight)) + 'px';
            menu.style.top = clamp(top, o.paddingTop, Math.max(o.paddingTop, vh - h - o.paddingBottom)) + 'px';
            if (h > vh - o.paddingTop - o.paddingBottom) { menu.style.maxHeight = (vh - o.paddingTop - o.paddingBottom) + 'px'; menu.style.overflowY = 'auto'; }
        },
        observeContainerWidth(el, ref, method) {
            if (!el || !window.ResizeObserver) return;
            TxUiHelper.unobserveContainerWidth(el);
            let last = -1;
            const ro = new ResizeObserver((entries) => {
                const w = Math.round(entries[0].contentRect.width);
                if (w !== last) { last = w; call(ref, method || 'OnContainerResized', w); }
            });
            ro.observe(el);
            resizeObs.set(el, ro);
        },
        unobserveContainerWidth(el) {
            const ro = el && resizeObs.get(el);
            if (ro) { ro.disconnect(); resizeObs.delete(el); }
        },
        // Keeps --toolbar-height on the page in step with the page toolbar (sticky headers use it).
        observeToolbarHeight() {
            const bar = document.querySelector('.page-toolbar');
            if (!bar || !window.ResizeObserver) return;
            if (TxUiHelper._toolbarRo) TxUiHelper._toolbarRo.disconnect();
            TxUiHelper._toolbarRo = new ResizeObserver(() => document.documentElement.style.setProperty('--toolbar-height', bar.offsetHeight + 'px'));
            TxUiHelper._toolbarRo.observe(bar);
        },
        scrollToCalendarDay(containerId, date) {
            const box = byId(containerId);
            const day = box && box.querySelector('[data-date="' + date + '"]');
            if (day) day.scrollIntoView({ block: 'start', inline: 'nearest', behavior: 'instant' });
        },
        linkAnchorToResults(anchorId, resultsId) { anchors.set(anchorId, resultsId); },
        focusResultsOfAnchor(anchorId) {
            const list = byId(anchors.get(anchorId));
            if (!list) return;
            list.focus();
            setActive(list, 0);
        },
        focusAnchorInput(anchorId, caretToEnd) {
            const a = byId(anchorId);
            const input = a && (a.matches('input, textarea') ? a : a.querySelector('input, textarea'));
            if (!input) return;
            input.focus();
            if (caretToEnd && typeof input.setSelectionRange === 'function') { try { const n = input.value.length; input.setSelectionRange(n, n); } catch (e) { /* type=number */ } }
        },
        enableSearchListNav(resultsId) {
            TxUiHelper.disableSearchListNav(resultsId);
            const list = byId(resultsId);
            if (!list) return;
            const key = (e) => {
                const items = searchItems(list);
                let i = items.findIndex((it) => it.classList.contains('active'));
                // Only Tab keeps its default, so the focus can leave the list; the other keys
                // scroll neither the list nor the page behind the popup.
                if (e.key !== 'Tab') e.preventDefault();
                if (e.key === 'ArrowDown') setActive(list, i + 1);
                else if (e.key === 'ArrowUp') {
                    if (i <= 0) { const anchor = [...anchors].find(([, r]) => r === resultsId); if (anchor) TxUiHelper.focusAnchorInput(anchor[0], true); }
                    else setActive(list, i - 1);
                } else if (e.key === 'Enter' && i >= 0) items[i].click();
            };
            const hover = (e) => {
                const items = searchItems(list);
                const i = items.findIndex((it) => it.contains(e.target));
                if (i >= 0) { items.forEach((it) => it.classList.remove('active')); items[i].classList.add('active'); }
            };
            list.addEventListener('keydown', key);
            list.addEventListener('mousemove', hover);
            navs.set(resultsId, () => { list.removeEventListener('keydown', key); list.removeEventListener('mousemove', hover); });
        },
        disableSearchListNav(resultsId) { const off = navs.get(resultsId); if (off) { off(); navs.delete(resultsId); } },
        // A long press on touch screens opens the same context menu as a right click.
        enableLongTouch(el) {
            if (!el || el._longTouch) return;
            el._longTouch = true;
            let timer = 0, start = null, fired = false;
            el.addEventListener('touchstart', (e) => {
                if (e.touches.length !== 1) return;
                const t = e.touches[0];
                start = { x: t.clientX, y: t.clientY, target: e.target };
                fired = false;
                timer = setTimeout(() => {
                    fired = true;
                    start.target.dispatchEvent(new MouseEvent('contextmenu', { bubbles: true, cancelable: true, clientX: start.x, clientY: start.y, screenX: start.x, screenY: start.y }));
                }, 550);
            }, { passive: true });
            el.addEventListener('touchmove', (e) => {
                const t = e.touches[0];
                if (start && Math.hypot(t.clientX - start.x, t.clientY - start.y) > 10) clearTimeout(timer);
            }, { passive: true });
            el.addEventListener('touchend', (e) => { clearTimeout(timer); if (fired) e.preventDefault(); });
            el.addEventListener('touchcancel', () => clearTimeout(timer));
        },
        // Swiping a row sideways (touch) runs the row's data-swipe-action.
        initSwipeRows(el, ref) {
            if (!el || el._swipe) return;
            el._swipe = true;
            let s = null;
            el.addEventListener('touchstart', (e) => {
                const row = e.target.closest('tr.swipeable');
                if (!row || e.touches.length !== 1) return;
                s = { row, x: e.touches[0].clientX, y: e.touches[0].clientY, dx: 0, locked: null };
            }, { passive: true });
            el.addEventListener('touchmove', (e) => {
                if (!s) return;
                const t = e.touches[0];
                const dx = t.clientX - s.x, dy = t.clientY - s.y;
                if (s.locked === null && Math.abs(dx) + Math.abs(dy) > 8) s.locked = Math.abs(dx) > Math.abs(dy);
                if (!s.locked) return;
                s.dx = dx;
                s.row.style.transform = 'translateX(' + clamp(dx, -120, 120) + 'px)';
                s.row.classList.toggle('swipe-ready', Math.abs(dx) > 80);
            }, { passive: true });
            el.addEventListener('touchend', () => {
                if (!s) return;
                const d = s; s = null;
                d.row.style.transform = '';
                d.row.classList.remove('swipe-ready');
                if (d.locked && Math.abs(d.dx) > 80 && d.row.dataset.swipeAction)
                    call(ref, 'OnSwipeActionJs', parseInt(d.row.dataset.resId, 10), d.row.dataset.swipeAction);
            });
        },
        // Shows the HTML in data-tooltip (always) or data-tooltip-truncated (only when the cell's
        // text is cut off) next to the pointer.
        initRowTooltip(el) {
            if (!el || el._rowTip) return;
            el._rowTip = true;
            const tip = el.previousElementSibling && el.previousElementSibling.classList.contains('tx-tooltip') ? el.previousElementSibling : null;
            const show = (html, e) => {
                if (!tip) return showBubble(html, e.clientX, e.clientY, true);
                tip.innerHTML = html;
                tip.style.cssText = 'display:block;position:fixed;';
                const r = tip.getBoundingClientRect();
                tip.style.left = clamp(e.clientX + 14, 4, window.innerWidth - r.width - 4) + 'px';
                tip.style.top = (e.clientY + 14 + r.height > window.innerHeight ? e.clientY - r.height - 8 : e.clientY + 14) + 'px';
            };
            const hide = () => { if (tip) tip.style.display = 'none'; else { const b = document.querySelector('body > .tx-tooltip.floating'); if (b) b.style.display = 'none'; } };
            el.addEventListener('mousemove', (e) => {
                const cell = e.target.closest('[data-tooltip], [data-tooltip-truncated]');
                if (!cell || !el.contains(cell)) return hide();
                let html = cell.getAttribute('data-tooltip');
                if (html === null) {
                    const inner = cell.firstElementChild || cell;
                    const cut = inner.scrollHeight > inner.clientHeight + 1 || inner.scrollWidth > inner.clientWidth + 1;
                    html = cut ? cell.getAttribute('data-tooltip-truncated') : null;
                }
                if (html) show(html, e); else hide();
            });
            el.addEventListener('mouseleave', hide);
            el.addEventListener('click', hide);
        },
        initRichText(id, ref) {
            const el = byId(id);
            if (!el) return;
            const prev = richSel.get(id);
            richSel.set(id, { ref, el, range: null, timer: 0 });
            if (prev && prev.el === el) return;
            el.addEventListener('input', () => notifyRich(id));
            el.addEventListener('blur', () => {
                const s = richSel.get(id);
                if (s) { clearTimeout(s.timer); call(s.ref, 'OnRichTextChanged', el.innerHTML); }
            });
        },
        setRichTextContent(id, html) {
            const el = byId(id);
            if (el && el.innerHTML !== (html || '')) el.innerHTML = html || '';
        },
        richTextExec(id, command, value) {
            if (!restoreRich(id)) return;
            document.execCommand(command, false, value === undefined ? null : value);
            notifyRich(id);
        },
        richTextInsertHtml(id, html) {
            if (!restoreRich(id)) return;
            document.execCommand('insertHTML', false, html);
            notifyRich(id);
        }
    };
})();
