/* Galsanex.Framework.jQuery client, requestManager: the requests to GalsanexFramework.ashx.
   view={"View"} gives a view's configuration (kept per page), action={"View","Command"[,"LayoutCommand"]} with
   parameters= and modifiers= runs a state or an action, reaction={"View","LayoutCommand","MethodName"}
   runs a layout's reaction, picklist={"Type"} gives a pick list's items,
   security={...} signs out, captcha= gives a captcha. A 402 answer (Login) sends the visitor to the login form and back. */
$tw.viewCache = {};

$tw.post = function (fields) {
    var d = $.Deferred();
    var multipart = window.FormData && fields instanceof FormData;
    $.ajax({ url: $tw.handler, type: 'POST', data: fields, dataType: 'text', processData: !multipart, contentType: multipart ? false : undefined }).always(function (body, status, xhr) {
        if (status !== 'success') { xhr = body; body = xhr.responseText; }
        var r;
        try { r = JSON.parse(body); } catch (e) { r = { Success: false, Failure: true, FailureMessage: 'The server answered: ' + String(body).substring(0, 300) }; }
        if (r && r.Security && r.Login) {
            window.location = '/forms/login/?redirect=' + encodeURIComponent(window.location.pathname + window.location.search);
            return;
        }
        if (r && r.Security) r = { Failure: true, FailureMessage: 'You do not have access to ' + (r.ObjectName || 'this') + '.' };
        d.resolve(r || {});
    });
    return d.promise();
};

$tw.getView = function (name) {
    if (!$tw.viewCache[name]) {
        $tw.viewCache[name] = $tw.post({ view: JSON.stringify({ View: name }) }).then(function (v) {
            if (!v || !v.Layouts) { delete $tw.viewCache[name]; return $.Deferred().reject(v).promise(); }
            return v;
        });
    }
    return $tw.viewCache[name];
};

/* files: [{ name, file }] of a form's file fields; with any, the action goes as multipart. */
$tw.runAction = function (viewName, command, parameters, modifiers, files, layoutCommand, explainMode) {
    var f = { action: JSON.stringify({ View: viewName, Command: command, LayoutCommand: layoutCommand, ExplainMode: explainMode }), parameters: JSON.stringify(parameters || {}) };
    if (modifiers) f.modifiers = JSON.stringify(modifiers);
    if (files && files.length) {
        var fd = new FormData();
        $.each(f, function (k, v) { fd.append(k, v); });
        $.each(files, function (i, x) { fd.append(x.name, x.file); });
        return $tw.post(fd);
    }
    return $tw.post(f);
};

/* A layout's reaction: reaction={"View","LayoutCommand","MethodName"} with the form's values as parameters=. */
$tw.runReaction = function (viewName, layoutCommand, methodName, parameters) {
    return $tw.post({ reaction: JSON.stringify({ View: viewName, LayoutCommand: layoutCommand, MethodName: methodName }), parameters: JSON.stringify(parameters || {}) });
};

/* An action whose answer is a file (IsFileDownload): the same fields posted by a form into a hidden
   frame, so the browser saves what comes back; an answer that is no file (a failure) is given back. */
$tw.download = function (viewName, command, parameters, modifiers) {
    var d = $.Deferred(), name = 'tw-download-' + $.guid++;
    var frame = $('<iframe style="display:none"></iframe>').attr('name', name).appendTo(document.body);
    var form = $('<form method="post" style="display:none"></form>').attr({ action: $tw.handler, target: name }).appendTo(document.body);
    var f = { action: JSON.stringify({ View: viewName, Command: command }), parameters: JSON.stringify(parameters || {}) };
    if (modifiers) f.modifiers = JSON.stringify(modifiers);
    $.each(f, function (k, v) { form.append($('<input type="hidden" />').attr('name', k).val(v)); });
    frame.on('load', function () {
        var body = '';
        try { body = $(frame[0].contentDocument.body).text(); } catch (e) { }
        var r = {};
        try { r = JSON.parse(body); } catch (e) { }
        d.resolve(r);
    });
    form[0].submit();
    form.remove();
    return d.promise();
};

/* The page's query string, for states with IncludeQueryString. */
$tw.query = function () {
    var q = {};
    $.each(window.location.search.substring(1).split('&'), function (i, kv) {
        var m = /^([^=]+)=?(.*)$/.exec(kv);
        if (m) q[decodeURIComponent(m[1])] = decodeURIComponent(m[2].replace(/\+/g, ' '));
    });
    return q;
};

$tw.getPicklist = function (type, parameters) {
    return $tw.post({ picklist: JSON.stringify({ Type: type, Parameters: parameters || {} }) }).then(function (r) { return r.List || []; });
};

$tw.logout = function () {
    return $tw.post({ security: JSON.stringify({ Logout: true }) });
};

/* The messages of an answer that failed: a failure, or validations that did not pass. */
$tw.messagesOf = function (r) {
    if (!r) return [];
    if (r.Failure) return [r.FailureMessage || 'The request failed.'];
    var v = r.Validations;
    if (v && v.WasSuccessful === false) {
        var m = $.map(v.ExceptionsWarningsAndFatals || [], function (x) { return x.Message; });
        return m.length ? m : [v.Message || 'The request was not successful.'];
    }
    return [];
};
