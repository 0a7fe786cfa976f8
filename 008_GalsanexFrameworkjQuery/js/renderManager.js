/* Galsanex.Framework.jQuery client, renderManager: draws a view's layout (LayoutConfiguration) with
   its data into the page: the panel with its toolbars and validation box, then each layout item by
   its Type (container, field, view, grid, list, menutree, tree, viewport) from the templates in
   $tw.fieldTypes / $tw.containerTypes. A field named in a layout gets its value from the view's data
   and its kind from the view's DataFields when the layout says "auto". */
$tw.tpl = function (kind, name, ctx) {
    var t = (kind === 'field' ? $tw.fieldTypes : $tw.containerTypes)[name];
    return $($.trim($tw.fill(t ? t.tpl.replace(/<!--[\s\S]*?-->/g, '') : '<div></div>', ctx)));
};

$tw.render = function (inst) {
    var layout = inst.layout || {};
    var title = layout.Label && layout.Label.Text ? $tw.fill(layout.Label.Text, inst.record) : '';
    var panel = $tw.tpl('container', 'view', { Title: title });
    panel.addClass(layout.CssClass || '');
    if (!$.trim(title)) panel.find('.tw-panel-title').remove();
    inst.el.empty().append(panel).addClass('tw-view-root').data('tw-inst', inst);
    inst.enter = null;
    inst.body = panel.find('.tw-panel-body');
    inst.validations = panel.find('.tw-validations');
    $tw.renderToolbar(inst, layout.TopToolbar, panel.find('.tw-toolbar-top'));
    $tw.renderToolbar(inst, layout.BottomToolbar, panel.find('.tw-toolbar-bottom'));
    $tw.renderItems(inst, layout.Items || [], inst.body);
    if (layout.FocusPropertyName) inst.body.find('[data-prop="' + layout.FocusPropertyName + '"]').first().focus();
};

$tw.renderToolbar = function (inst, items, bar) {
    $.each(items || [], function (i, t) {
        if (t.Type === 'button' && t.PropertyName) {
            var b = $tw.actionButton(inst, t.PropertyName, t.Label);
            if (b) bar.append(b);
        } else if (t.Type === 'groupedactions') {
            var sel = $('<select class="tw-grouped-actions"></select>').append($('<option value=""></option>').text(t.Label ? t.Label.Text : ''));
            $.each(t.GroupedActionPropertyNames || [], function (j, name) {
                var a = $tw.findActionable(inst.view, name);
                if (a) sel.append($('<option></option>').attr('value', name).text($tw.labelOf(a) || name));
            });
            if (sel.children().length > 1) bar.append(sel.on('change', function () {
                var name = sel.val(); sel.val('');
                if (name) $tw.invoke(inst, name);
            }));
        }
    });
    if (!bar.children().length) bar.remove();
};

$tw.actionButton = function (inst, name, label) {
    var a = $tw.findActionable(inst.view, name);
    if (!a) return null;
    var l = label && label.Text ? label : a.Label || {};
    var b = $tw.tpl('field', 'button', { Text: $tw.escape(l.Text || l.QuickTip || name), IconClass: l.IconClass || '', Name: name });
    return b.on('click', function () { $tw.invoke(inst, name); });
};

/* Data-aware items (DataAwareness show/hide) are drawn only when the record's value matches. */
$tw.isShown = function (inst, item) {
    var da = item.DataAwareness;
    if (!da || !da.PropertyName) return true;
    var v = String(inst.record[da.PropertyName]).toLowerCase() === String(da.Value).toLowerCase();
    return (da.Type === 'hide') ? !v : v;
};

$tw.renderItems = function (inst, items, into) {
    $.each(items, function (i, item) {
        if (!$tw.isShown(inst, item)) return;
        var el = $tw.renderItem(inst, item);
        if (el) into.append(el.addClass(item.CssClass || ''));
    });
};

$tw.renderItem = function (inst, item) {
    switch (item.Type) {
        case 'container': return $tw.renderContainer(inst, item);
        case 'field': return $tw.renderField(inst, item);
        case 'view': return $tw.renderSubview(inst, item);
        case 'grid': return $tw.renderGrid(inst, item);
        case 'list': return $tw.renderList(inst, item);
        case 'menutree': case 'tree': return $tw.renderTree(inst, item);
        case 'viewport': return $tw.renderViewport(inst, item);
    }
    return null;
};

$tw.renderContainer = function (inst, item) {
    var kind = item.ContainerType, title = $tw.labelOf(item);
    if (kind === 'tabs') return $tw.renderTabs(inst, item);
    if (kind === 'calendar') return $tw.renderCalendar(inst, item);
    if (kind === 'boxform') kind = 'fieldset';
    title = $tw.fill(title, inst.record);
    var el = $tw.tpl('container', $tw.containerTypes[kind] ? kind : 'container', { Title: title });
    var into = el.find('.tw-items').addBack('.tw-items').first();
    if (kind === 'menu') {
        el.find('.tw-menu-label').html(title ? $tw.fill(title, $.extend({ parameters: $.extend({}, inst.params, inst.record.ViewParameters) }, inst.record)) : '&#9776;');
        el.find('.tw-menu-label').on('click', function () { into.toggle(); });
    }
    if (kind === 'fieldset' && item.Collapsed) {
        into.hide();
        el.find('legend').on('click', function () { into.toggle(); });
    }
    $tw.renderItems(inst, item.Items || [], into);
    return el;
};

/* A calendar: its calendars (the data of the state CalendarStateCommand names, the one launched) and
   their events of the shown month (the view's POPULATE state, given the calendars' ids as Calendars
   and the month as the modifiers' StartDate and EndDate), listed by date. */
$tw.renderCalendar = function (inst, item) {
    var el = $tw.tpl('container', 'calendar', {}), cals = inst.data || [], now = new Date(), days = el.find('.tw-calendar-days');
    var month = inst.month = inst.month || new Date(now.getFullYear(), now.getMonth(), 1);
    function iso(d) { return d.getFullYear() + '-' + ('0' + (d.getMonth() + 1)).slice(-2) + '-01T00:00:00'; }
    function go(n) { return $('<button type="button"></button>').text(n < 0 ? '<' : '>').on('click', function () { inst.month = new Date(month.getFullYear(), month.getMonth() + n, 1); $tw.render(inst); }); }
    el.find('.tw-calendar-month').append(go(-1), ' ', $('<span></span>').text(iso(month).substring(0, 7)), ' ', go(1));
    $.each(cals, function (i, c) { el.find('.tw-calendar-list').append($('<li></li>').text(c.Title)); });
    var ids = $.map(cals, function (c) { return c.CalendarID; });
    $tw.runAction(inst.viewName, 'POPULATE', $.extend({}, inst.params, { Calendars: ids }), { StartDate: iso(month), EndDate: iso(new Date(month.getFullYear(), month.getMonth() + 1, 1)) }).then(function (r) {
        var byDay = {};
        $.each(r.List || [], function (i, e) { var d = $tw.dateText(e.StartDate); (byDay[d] = byDay[d] || []).push(e); });
        $.each(Object.keys(byDay).sort(), function (i, d) {
            var ul = $('<ul></ul>');
            $.each(byDay[d], function (j, e) { ul.append($('<li></li>').text((e.AllDay ? '' : $tw.timeText(e.StartDate) + ' ') + e.Title + (e.CalendarTitle ? ' (' + e.CalendarTitle + ')' : ''))); });
            days.append($('<div class="tw-calendar-day"></div>').text(d), ul);
        });
        if (!days.children().length) days.append($('<div class="tw-message"></div>').html($tw.messagesOf(r)[0] || 'No events this month.'));
    });
    return el;
};

$tw.fieldKind = function (item, field) {
    var a = (field && field.Attributes) || {};
    if (item.FieldType && item.FieldType !== 'auto') return item.FieldType;
    if (a.PicklistField || a.PickList) return 'picklist';
    if (a.IsTextArea || a.IsHtmlEditor) return 'textarea';
    if (field && field.Type === 'boolean') return 'checkbox';
    if (a.ManagedDate || (field && field.Type === 'datetime')) return 'datepicker';
    if (field && (field.Type === 'integer' || field.Type === 'decimal' || field.Type === 'number')) return 'numberfield';
    return 'textbox';
};

/* "new Date(ms)" or "/Date(ms)/", as the serializer writes dates, to yyyy-mm-dd. */
$tw.dateText = function (v) {
    var m = /Date\((-?\d+)\)/.exec(v || '');
    if (m) { var d = new Date(+m[1]); return d.getFullYear() + '-' + ('0' + (d.getMonth() + 1)).slice(-2) + '-' + ('0' + d.getDate()).slice(-2); }
    return v ? String(v).substring(0, 10) : '';
};

/* A time as the serializer writes it (a date, or hh:mm:ss) to hh:mm. */
$tw.timeText = function (v) {
    var m = /Date\((-?\d+)\)/.exec(v || '');
    if (m) { var d = new Date(+m[1]); return ('0' + d.getHours()).slice(-2) + ':' + ('0' + d.getMinutes()).slice(-2); }
    m = /(\d{1,2}):(\d{2})/.exec(v || '');
    return m ? ('0' + m[1]).slice(-2) + ':' + m[2] : '';
};

$tw.renderField = function (inst, item) {
    var name = item.PropertyName, field = inst.view.DataFields[name], a = (field && field.Attributes) || {};
    var kind = $tw.fieldKind(item, field), value = inst.record[name];
    if (a.Hidden && kind !== 'template') return null;
    var ctx = { Name: name, Label: $tw.escape($tw.labelOf(item, field)), EmptyText: $tw.escape(item.EmptyText || ''),
        Value: $tw.escape(value == null ? '' : value), Required: a.IsRequired ? 'tw-required' : '' };
    switch (kind) {
        case 'button': case 'simplebutton':
            if (name && item.ENTER) inst.enter = name;
            return name ? $tw.actionButton(inst, name, item.Label) : null;
        case 'logout':
            return $tw.tpl('field', 'logout', {}).on('click', function () { $tw.logout().then(function () { window.location.reload(); }); });
        case 'login':
            return $tw.tpl('field', 'login', {}).attr('href', '/forms/login/?redirect=' + encodeURIComponent(window.location.pathname + window.location.search));
        case 'template':
            var t = item.UseDataAsTemplate ? inst.record[item.Template] :
                inst.view.Templates && inst.view.Templates[item.Template] != null ? inst.view.Templates[item.Template] : item.Template;
            return $tw.tpl('field', 'template', { Html: $tw.fill(t, $.extend({ parameters: $.extend({}, inst.params, inst.record.ViewParameters) }, inst.record)) });
        case 'label':
            return $tw.tpl('field', 'label', ctx);
        case 'checkbox':
            ctx.Checked = value === true || value === 'true' ? 'checked' : '';
            return $tw.tpl('field', 'checkbox', ctx);
        case 'datepicker': case 'datetimepicker':
            ctx.Value = $tw.dateText(value);
            return $tw.tpl('field', 'datepicker', ctx);
        case 'radiogroup':
            var rg = $tw.tpl('field', 'radiogroup', ctx), box = rg.find('.tw-radios');
            $.each(item.Items || [], function (i, x) {
                var r = $('<input type="radio" class="tw-input" />').attr({ 'data-prop': name, name: name + '-' + $.guid++, value: x.Value });
                if (value != null && String(value) === String(x.Value)) r.prop('checked', true);
                box.append($('<label></label>').append(r, ' ', $('<span></span>').text(x.Text)));
            });
            return rg;
        case 'picklist': case 'select':
            return $tw.renderPicklist(inst, item, field, ctx, value);
        case 'captcha':
            var cap = $tw.tpl('field', 'captcha', ctx);
            $tw.post({ captcha: true }).then(function (r) {
                cap.find('.tw-captcha-image').attr('src', 'data:image/jpeg;base64,' + (r.ImageData || ''));
                cap.find('.tw-captcha-token').val(r.Token || '');
            });
            return cap;
        case 'timefield': case 'timepicker':
            kind = 'timefield';
            ctx.Value = $tw.timeText(value);
            break;
    }
    var el = $tw.tpl('field', $tw.fieldTypes[kind] ? kind : 'textbox', ctx);
    if (a.Disabled || item.Disabled) el.find('.tw-input').prop('disabled', true);
    return el;
};

$tw.renderPicklist = function (inst, item, field, ctx, value) {
    var a = (field && field.Attributes) || {}, p = a.PicklistField || a.PickList || item;
    var el = $tw.tpl('field', 'picklist', ctx), sel = el.find('select');
    var conf = (inst.view.Picklists || {})[p.PicklistName] || p;
    function fill(items) {
        sel.empty().append('<option value=""></option>');
        $.each(items || [], function (i, x) { sel.append($('<option></option>').attr('value', x.Value).text(x.Text)); });
        if (value != null) sel.val(String(value));
    }
    /* A dynamic pick list (DynamicPropertyName) is asked again with that field's value when it changes. */
    var dyn = p.DynamicPropertyName, ev = 'change.twdyn' + (item.PropertyName || '');
    function load() {
        var params = $.extend({}, inst.params), src = inst.el.find('[data-prop="' + dyn + '"]');
        if (dyn) params[dyn] = src.length ? (src.is(':radio') ? src.filter(':checked').val() : src.val()) : inst.record[dyn];
        $tw.getPicklist(p.PicklistName, params).then(fill);
    }
    if (conf.Items && conf.Items.length) fill(conf.Items);
    else if (p.PicklistName) {
        load();
        if (dyn) inst.el.off(ev).on(ev, '[data-prop="' + dyn + '"]', load);
    }
    return el;
};

/* A view inside a layout: launched with its state, given the record it sits in as parameters. */
$tw.renderSubview = function (inst, item) {
    var el = $('<div class="tw-subview"></div>').attr('data-subview', item.PropertyName || null);
    /* Map gives the subview a value of the form under its own name (a person's PersonID as the donations' ParentID). */
    var load = function (values) {
        var params = $.extend({}, inst.params, values);
        $.each(item.Map || {}, function (from, to) { params[to] = params[from]; });
        $tw.launch(el, item.ViewName, item.StateCommand, $tw.scalars(params), { opener: inst, label: $tw.labelOf(item) });
    };
    load(inst.record);
    /* A subview that refreshes on the form's fields (DataAwareness RefreshSubview) is asked again with the form's values when one changes. */
    var da = item.DataAwareness, ev = 'change.twsub' + (item.PropertyName || '');
    if (da && da.Type === 'refreshsubview' && da.PropertyName)
        inst.el.off(ev).on(ev, $.map(da.PropertyName.split(','), function (n) { return '[data-prop="' + $.trim(n) + '"]'; }).join(','), function () { load($tw.gather(inst)); });
    return el;
};

$tw.renderGrid = function (inst, item) {
    var el = $tw.tpl('container', 'grid', {}), head = el.find('thead'), body = el.find('tbody');
    var cols = item.ColumnSetup && item.ColumnSetup.length ? item.ColumnSetup : $.map(inst.layout.DataFields || [], function (n) { return { PropertyName: n }; });
    var hr = $('<tr></tr>').appendTo(head);
    $.each(cols, function (i, c) { hr.append($('<th></th>').text($tw.labelOf({ PropertyName: c.PropertyName }, inst.view.DataFields[c.PropertyName])).css('width', c.Width || '')); });
    $.each(inst.data || [], function (r, row) {
        var tr = $('<tr class="tw-row"></tr>').appendTo(body);
        $.each(cols, function (i, c) {
            var v = row[c.PropertyName], f = inst.view.DataFields[c.PropertyName];
            if (f && f.Attributes && (f.Attributes.ManagedDate || f.Type === 'datetime')) v = $tw.dateText(v);
            if (typeof v === 'boolean') v = v ? 'Yes' : 'No';
            tr.append($('<td></td>').html(v == null ? '' : String(v)));
        });
        tr.on('click', function () { body.find('tr').removeClass('tw-selected'); tr.addClass('tw-selected'); inst.selected = row; });
        if (item.DoubleClickPropertyName) tr.on('dblclick', function () { inst.selected = row; $tw.invoke(inst, item.DoubleClickPropertyName); });
    });
    var m = inst.modifiers, paging = el.find('.tw-paging');
    paging.text((inst.total ? (m.Start + 1) + '-' + (m.Start + (inst.data || []).length) : '0') + ' of ' + (inst.total || 0) + ' ');
    if (m.Start > 0) paging.append($('<button type="button">&lt;</button>').on('click', function () { m.Start = Math.max(0, m.Start - m.Limit); $tw.reload(inst); }));
    if (m.Start + m.Limit < inst.total) paging.append($('<button type="button">&gt;</button>').on('click', function () { m.Start += m.Limit; $tw.reload(inst); }));
    return el;
};

/* A list: its items once a row (the view's rows, or the record's list that PropertyName names); each
   row is a form of its own, so a button in it runs with that row's values and reloads the view. */
$tw.renderList = function (inst, item) {
    var el = $('<div class="tw-list"></div>');
    $.each((item.PropertyName ? inst.record[item.PropertyName] : inst.data) || [], function (i, row) {
        var part = $('<div class="tw-list-item tw-view-root"></div>').appendTo(el);
        var sub = $.extend({}, inst, { record: row, el: part, owner: inst.owner || inst });
        part.data('tw-inst', sub);
        $tw.renderItems(sub, item.Items || [], part);
    });
    return el;
};

/* The menu tree: the state's data is the root node; a node with a view launches it (a signal to
   the tabs that listen for launches, else a window). */
$tw.renderTree = function (inst, item) {
    var el = $tw.tpl('container', 'menutree', {});
    function node(n, depth) {
        var li = $('<li></li>'), label = $('<span class="tw-node"></span>').text(n.Title || '').appendTo(li);
        if (n.ViewTypeFullyQualified) {
            label.addClass('tw-node-leaf').on('click', function () {
                $tw.launchSignal(n.ViewTypeFullyQualified, n.Command, n.Parameters || {}, n.Title, inst);
            });
        }
        if (n.Children && n.Children.length) {
            var ul = $('<ul></ul>').appendTo(li);
            $.each(n.Children, function (i, c) { ul.append(node(c, depth + 1)); });
            if (depth >= (item.LevelsToExpand || 0) && !n.StartExpanded) ul.hide();
            label.addClass('tw-node-folder').on('click', function () { ul.toggle(); });
        }
        return li;
    }
    var root = el.find('ul').addBack('ul').first();
    $.each(inst.data || [], function (i, n) {
        if (item.ShowRootNode) root.append(node(n, 0));
        else $.each(n.Children || [], function (j, c) { root.append(node(c, 1)); });
    });
    return el;
};

$tw.renderViewport = function (inst, item) {
    var el = $tw.tpl('container', 'viewport', {});
    $.each(['North', 'West', 'Center', 'East', 'South'], function (i, region) {
        if (item[region]) $tw.renderItems(inst, item[region].Items || [], el.find('.tw-region-' + region.toLowerCase()));
    });
    return el;
};

/* Tabs: each item a tab; the tabs that listen for launch signals take the views the menu launches. */
$tw.renderTabs = function (inst, item) {
    var el = $tw.tpl('container', 'tabs', {}), tabs = { el: el, heads: el.find('.tw-tab-heads'), panes: el.find('.tw-tab-panes') };
    tabs.add = function (title, closable) {
        var head = $('<li class="tw-tab-head"></li>').append($('<span></span>').text(title || '')), pane = $('<div class="tw-tab-pane"></div>');
        tabs.heads.append(head); tabs.panes.append(pane);
        head.on('click', function () { tabs.show(head, pane); });
        if (closable) head.append($('<span class="tw-tab-close">&times;</span>').on('click', function (e) {
            e.stopPropagation(); head.remove(); pane.remove(); tabs.heads.children().last().click();
        }));
        tabs.show(head, pane);
        return pane;
    };
    tabs.show = function (head, pane) {
        tabs.heads.children().removeClass('tw-active'); tabs.panes.children().hide();
        head.addClass('tw-active'); pane.show();
    };
    $.each(item.Items || [], function (i, sub) {
        var pane = tabs.add($tw.labelOf(sub), false);
        var el = $tw.renderItem(inst, sub);
        if (el) pane.append(el);
    });
    if (item.ListenForLaunchSignals) $tw.signalTarget = tabs;
    if (tabs.heads.children().length) tabs.heads.children().first().click();
    return el;
};
