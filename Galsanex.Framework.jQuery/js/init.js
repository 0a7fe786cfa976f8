/* Galsanex.Framework.jQuery client, init: the $tw namespace that every other piece of the bundle
   (ScriptLoader.WriteScripts) fills in, and the small template filler the templates use.
   Templates: {{Name}} puts in a value; {{#with X}}, {{#exists X}}, {{#notEmpty X}}, {{#if X}} and
   {{#unless X}} ... {{/name}} are blocks over the data (X = "parameters" names the view's parameters);
   {{#empty X}}, {{#falseOnly X}}, {{#notNullOrZero X}} and {{#equal|notEqual|gt|lt|gte|lte X Y}} (Y a value
   or a field) test a value; {{money X}}, {{date X 'm/d/Y'}}, {{length X}} and {{plusOne @index}} write one;
   {{#host}}{{/host}} writes the host the page was asked from (a calendar feed's address). */
var $tw = window.$tw || {};
window.$tw = $tw;
$tw.fieldTypes = $tw.fieldTypes || {};
$tw.containerTypes = $tw.containerTypes || {};
$tw.handler = '/GalsanexFramework.ashx';

$tw.lookup = function (ctx, name) {
    if (name === 'this' || name === '.') return ctx;
    var parts = name.split('.'), v = ctx;
    for (var i = 0; i < parts.length && v != null; i++) v = v[parts[i]];
    if (v === undefined && ctx && ctx.__parent) return $tw.lookup(ctx.__parent, name);
    return v;
};

$tw.fill = function (tpl, ctx) {
    if (tpl == null) return '';
    ctx = ctx || {};
    /* Blocks are filled outermost first (each up to its own closing tag, past the ones of its name it
       holds), so the blocks inside an {{#each}} are filled with its rows. */
    var out = '', rest = String(tpl), m, t;
    while ((m = /\{\{#(\w+)\s*([^}]*)\}\}/.exec(rest))) {
        var tag = new RegExp('\\{\\{(#|/)' + m[1] + '(?=[\\s}])[^}]*\\}\\}', 'g'), depth = 1;
        tag.lastIndex = m.index + m[0].length;
        while (depth && (t = tag.exec(rest))) depth += t[1] === '#' ? 1 : -1;
        if (depth) break;
        out += rest.substring(0, m.index) + $tw.block(ctx, m[1], m[2], rest.substring(m.index + m[0].length, t.index));
        rest = rest.substring(t.index + t[0].length);
    }
    out += rest;
    out = out.replace(/\{\{(money|date|length|plusOne)\s+([\w.@]+)(?:\s+(['"])(.*?)\3)?\s*\}\}/g, function (m, helper, name, q, format) {
        var v = $tw.lookup(ctx, name);
        if (helper === 'length') return v && v.length != null ? String(v.length) : '0';
        if (v === undefined || v === null || v === '') return '';
        if (helper === 'plusOne') return String(+v + 1);
        if (helper === 'date') return $tw.formatDate(v, format || 'm/d/Y');
        var n = +v;
        return isNaN(n) ? String(v) : (n < 0 ? '-' : '') + '$' + Math.abs(n).toFixed(2).replace(/\B(?=(\d{3})+(?!\d))/g, ',');
    });
    return out.replace(/\{\{\{?\s*([\w.]+)\s*\}?\}\}/g, function (m, name) {
        var v = $tw.lookup(ctx, name);
        return v === undefined || v === null ? '' : String(v);
    });
};

/* One block of a template: {{#block arg}}inner{{/block}} filled with ctx. */
$tw.block = function (ctx, block, arg, inner) {
    var args = $tw.args(ctx, arg), v = $tw.lookup(ctx, $.trim(arg)), a = args[0], b = args[1];
    var has = v !== undefined && v !== null && v !== '' && v !== false && !($.isArray(v) && !v.length);
    switch (block) {
        case 'with': return v ? $tw.fill(inner, $.extend({ __parent: ctx }, v)) : '';
        case 'exists': return v !== undefined && v !== null ? $tw.fill(inner, ctx) : '';
        /* A row that is no object (a name: the portal's AlreadySignups) is itself the row's {{this}}. */
        case 'each': return $.map(v || [], function (x, i) { return $tw.fill(inner, x !== null && typeof x === 'object' ? $.extend({ __parent: ctx, '@index': i }, x) : x); }).join('');
        case 'unless': case 'empty': return has ? '' : $tw.fill(inner, ctx);
        case 'falseOnly': return v === false || v === 'false' ? $tw.fill(inner, ctx) : '';
        case 'host': return window.location.host;
        case 'notNullOrZero': return has && +v !== 0 ? $tw.fill(inner, ctx) : '';
        case 'equal': case 'notEqual': return (String(a) === String(b)) === (block === 'equal') ? $tw.fill(inner, ctx) : '';
        case 'gt': case 'lt': case 'gte': case 'lte':
            var ok = { gt: a > b, lt: a < b, gte: a >= b, lte: a <= b }[block];
            return a != null && b != null && ok ? $tw.fill(inner, ctx) : '';
        default: return has ? $tw.fill(inner, ctx) : '';
    }
};

/* A block's arguments: 'text' or "text", a number, true, false or null as written, else a field's
   value (a date as its milliseconds, a number's text as the number), so they compare. */
$tw.args = function (ctx, arg) {
    return $.map(String(arg).match(/'[^']*'|"[^"]*"|\S+/g) || [], function (t) {
        if (/^['"]/.test(t)) return [t.slice(1, -1)];
        if (t === 'true' || t === 'false' || t === 'null') return [JSON.parse(t)];
        var v = /^-?\d+(\.\d+)?$/.test(t) ? +t : t === 'Now' ? new Date().getTime() : $tw.lookup(ctx, t);
        var m = /Date\((-?\d+)\)/.exec(v);
        return [m ? +m[1] : typeof v === 'string' && v !== '' && !isNaN(+v) ? +v : v];
    });
};

/* A date ("new Date(ms)", "/Date(ms)/" or ISO text) in a format of d j m n M Y y H G h g i s a A (mm, dd
   and yyyy as m, d and Y); any other letter is written as it is. */
$tw.formatDate = function (v, format) {
    var m = /Date\((-?\d+)\)/.exec(v), d = m ? new Date(+m[1]) : new Date(v);
    if (isNaN(d.getTime())) return String(v);
    function two(n) { return ('0' + n).slice(-2); }
    var h = d.getHours(), parts = { d: two(d.getDate()), j: d.getDate(), m: two(d.getMonth() + 1), n: d.getMonth() + 1,
        Y: d.getFullYear(), y: String(d.getFullYear()).slice(-2), H: two(h), G: h, h: two(h % 12 || 12), g: h % 12 || 12,
        i: two(d.getMinutes()), s: two(d.getSeconds()), a: h < 12 ? 'am' : 'pm', A: h < 12 ? 'AM' : 'PM',
        M: 'JanFebMarAprMayJunJulAugSepOctNovDec'.substr(d.getMonth() * 3, 3) };
    return format.replace(/yyyy/g, 'Y').replace(/([md])\1/g, '$1').replace(/[djmnMYyHGhgisaA]/g, function (c) { return String(parts[c]); });
};

$tw.escape = function (s) {
    return s == null ? '' : String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;');
};

/* A label of a layout item: its own Label, else the data field's NiceName (none when "null": New Donation's
   RecurType), else the property name (bare, none: a form's field is then drawn without a label, a layout without a title). */
$tw.labelOf = function (item, field, bare) {
    if (item && item.Label && item.Label.Text != null && item.Label.Text !== 'null') return item.Label.Text;
    if (field && field.Attributes && field.Attributes.NiceName) return field.Attributes.NiceName.Text === 'null' ? '' : field.Attributes.NiceName.Text;
    return item && item.PropertyName && !bare ? item.PropertyName : '';
};
