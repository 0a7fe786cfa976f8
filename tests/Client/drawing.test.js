/* What a view's layout configures is drawn: a subview's Map, the iframe, grid columns that
   are view links, labels and titles filled from the record, a calendar's first POPULATE. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

/* A client whose views are views[name] and whose actions answer actions[view + ' ' + command](parameters, modifiers). */
function client(views, actions) {
    return load(f => {
        if (f.view) return views[JSON.parse(f.view).View];
        if (f.ticket) return { List: [{ ID: 'T1' }] };
        const a = JSON.parse(f.action), run = actions[a.View + ' ' + a.Command];
        return { List: run ? run(JSON.parse(f.parameters), f.modifiers && JSON.parse(f.modifiers)) : [] };
    });
}
const settle = () => new Promise(r => setTimeout(r, 250));
const form = (items, more) => ({ DataFields: {}, States: { Main: { Command: 'MAIN', LayoutCommand: 'F' } }, Layouts: { F: Object.assign({ LayoutCommand: 'F', Items: items }, more) } });

test('a subview is titled by its Label and gets the record\'s values under the names its Map gives (My Account\'s addresses)', async () => {
    const got = [];
    const { $, $tw } = client({
        A: form([{ Type: 'view', ViewName: 'B', StateCommand: 'NICE', Label: { Text: 'Addresses' }, Map: { PersonID: 'ParentID', SystemClassID: 'ParentSystemClassID' } }]),
        B: { DataFields: {}, States: { Nice: { Command: 'NICE', LayoutCommand: 'F' } }, Layouts: { F: { LayoutCommand: 'F', Items: [] } } }
    }, { 'A MAIN': () => [{ PersonID: 'p1', SystemClassID: 3 }], 'B NICE': p => { got.push(p); return []; } });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'A', 'MAIN', {});
    await settle();
    assert.strictEqual(el.find('.tw-subview .tw-panel-title').text(), 'Addresses');
    assert.strictEqual(got[0].ParentID, 'p1');
    assert.strictEqual(got[0].ParentSystemClassID, 3);
});

test('an iframe with UseTicket loads its Src with a ticket of the record (the report window)', async () => {
    const { $, $tw, posts } = client({ R: form([{ Type: 'iframe', Src: '/admin/reports/viewer/Default.aspx', UseTicket: true }]) },
        { 'R MAIN': () => [{ ReportType: 'Some.Report' }] });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'R', 'MAIN', {});
    await settle();
    assert.strictEqual(JSON.parse(posts.find(p => p.ticket).ticket).Parameters.ReportType, 'Some.Report');
    assert.strictEqual(el.find('iframe').attr('src'), '/admin/reports/viewer/Default.aspx?ticket=T1');
});

test("a ticketed iframe's Src has its {{Field}}s filled from the record before its ticket (the Mail Merge wizard)", async () => {
    const { $, $tw } = client({ M: form([{ Type: 'iframe', Src: '/admin/rtf/Default.aspx?id={{MailMergeBaseID}}&existing={{ExistingMailMergeID}}', UseTicket: true }]) },
        { 'M MAIN': () => [{ MailMergeBaseID: 'b1' }] });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'M', 'MAIN', {});
    await settle();
    assert.strictEqual(el.find('iframe').attr('src'), '/admin/rtf/Default.aspx?id=b1&existing=&ticket=T1');
});

test("a template's {{#host}}{{/host}} writes the host the page was asked from (a calendar feed's address)", async () => {
    const { $, $tw } = client({ C: form([{ Type: 'field', FieldType: 'template', Template: '<code>webcal://{{#host}}{{/host}}/{{AccessUrl}}</code>' }]) },
        { 'C MAIN': () => [{ AccessUrl: 'calendars/single/f1.ics' }] });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'C', 'MAIN', {});
    await settle();
    assert.strictEqual(el.find('code').text(), 'webcal://localhost/calendars/single/f1.ics');
});

test("an {{#each}} over a list of names writes each name as its {{this}} (the portal's volunteers signed up for a time)", async () => {
    const { $, $tw } = client({ S: form([{ Type: 'field', FieldType: 'template', Template: '<ul>{{#each AlreadySignups}}<li>{{this}}</li>{{/each}}</ul>' }]) },
        { 'S MAIN': () => [{ AlreadySignups: ['Volc6, Vera', 'Volc6, Vic'] }] });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'S', 'MAIN', {});
    await settle();
    assert.deepStrictEqual(Array.from(el.find('li'), li => li.textContent), ['Volc6, Vera', 'Volc6, Vic']);
});

test('a grid column naming a view link is the row\'s button, which opens the row\'s view (extended-care sign-up)', async () => {
    const view = form([{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Id', Width: 0, Type: 'value' }, { PropertyName: 'Firstname', Width: 50, Type: 'value' }, { PropertyName: 'TakeAction', Width: 50, Type: 'value', Label: { Text: '' } }] }]);
    view.DataFields.Firstname = { Type: 'string' };
    view.ViewLinks = [{ ActionType: 'viewlink', ViewName: 'P', PropertyName: 'TakeAction', Label: { Text: '{{AppButtonTitle}}' }, GetViewNameFromPropertyName: 'ViewNameForAction', GetCommandFromPropertyName: 'CommandForAction' }];
    const { $, $tw, posts } = client({ P: view, S: Object.assign(form([]), { States: { Signup: { Command: 'SIGNUP', LayoutCommand: 'F' } } }) },
        { 'P MAIN': () => [{ Id: 'x', Firstname: 'Ann', AppButtonTitle: 'Sign Up', ViewNameForAction: 'S', CommandForAction: 'SIGNUP' }] });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'P', 'MAIN', {});
    await settle();
    assert.strictEqual(el.find('th').map((i, th) => $(th).text()).get().join('|'), '|Firstname|');
    el.find('td button').trigger('click');
    await settle();
    assert.deepStrictEqual(JSON.parse(posts[posts.length - 1].action), { View: 'S', Command: 'SIGNUP' });
});

test('a row\'s button labelled by a <button> runs its action from a click on the label and submits no form (the portal\'s Fill Out Contract)', async () => {
    const view = form([{ Type: 'grid', HideCheckmarks: true, ColumnSetup: [{ PropertyName: 'TakeAction', Width: 50 }] }]);
    view.ViewLinks = [{ ActionType: 'viewlink', ViewName: 'P', PropertyName: 'TakeAction', Label: { Text: '{{AppButtonTitle}}' }, GetViewNameFromPropertyName: 'ViewNameForAction', GetCommandFromPropertyName: 'CommandForAction' }];
    const { $, $tw, posts } = client({ P: view, S: Object.assign(form([]), { States: { Fill: { Command: 'FILL', LayoutCommand: 'F' } } }) },
        { 'P MAIN': () => [{ AppButtonTitle: "<button class='btn btn-primary'>Fill Out Contract</button>", ViewNameForAction: 'S', CommandForAction: 'FILL' }] });
    let submits = 0;
    const el = $('<div></div>').appendTo($('<form></form>').on('submit', e => { submits++; e.preventDefault(); }).appendTo('body'));
    $tw.launch(el, 'P', 'MAIN', {});
    await settle();
    el.find('.btn-primary')[0].click();
    await settle();
    assert.deepStrictEqual(JSON.parse(posts[posts.length - 1].action), { View: 'S', Command: 'FILL' });
    assert.strictEqual(submits, 0);
});

test('a grid column naming a view link labelled by an image only is the row\'s button, none where its Hide rule matches (the Leads grid\'s Inq)', async () => {
    const view = form([{ Type: 'grid', HideCheckmarks: true, ColumnSetup: [{ PropertyName: 'OneInquiryForGrid', Width: 30, Label: { Text: 'Inq' }, DataAwareChanges: { PropertyName: 'LeadInquiryID', Value: 'null', Type: 'hide' } }] }]);
    view.ViewLinks = [{ ActionType: 'viewlink', ViewName: 'LeadInquiryView', Command: 'ONE', PropertyName: 'OneInquiryForGrid', Selection: { Required: true }, Label: { Text: '<img title="View Inquiry" src="https://s3.amazonaws.com/x/inquiry.png" />' } }];
    const { $, $tw, posts } = client({ L: view, LeadInquiryView: Object.assign(form([]), { States: { One: { Command: 'ONE', LayoutCommand: 'F' } } }) },
        { 'L MAIN': () => [{ LeadID: 'l1', LeadInquiryID: 'i1' }, { LeadID: 'l2', LeadInquiryID: null }] });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'L', 'MAIN', {});
    await settle();
    assert.strictEqual(el.find('tr.tw-row').map((i, tr) => $(tr).find('button img').length).get().join(), '1,0');
    el.find('tr.tw-row button').trigger('click');
    await settle();
    const open = posts.filter(p => p.action && JSON.parse(p.action).View === 'LeadInquiryView');
    assert.strictEqual(JSON.parse(open[0].parameters).LeadInquiryID, 'i1');
});

test('labels and titles are filled from the record and drawn as HTML: HtmlOverride buttons, money, window titles, field labels', async () => {
    const view = form([{ Type: 'list', Items: [{ Type: 'field', FieldType: 'button', PropertyName: 'Load', Label: { HtmlOverride: '{{Title}}<br />now' } }] },
        { Type: 'field', FieldType: 'template', Template: '<p>{{money BigBalance}}{{#empty BigBalance}}$0{{/empty}}</p>' },
        { Type: 'field', FieldType: 'checkbox', PropertyName: 'RequireSignature', Label: { Text: 'Require Signature<br />({{Title}})' } },
        { Type: 'container', ContainerType: 'menu', Label: { Text: 'Welcome,<br />{{#with parameters}}{{Username}}{{/with}}' }, Items: [] }], { Label: { Text: 'Student: {{PersonTitle}}' } });
    view.Actions = { Load: { ActionType: 'action', Command: 'LOAD' } };
    const { $, $tw } = client({ V: view }, { 'V MAIN': () => [{ Title: 'Class List', BigBalance: 1234.5, PersonTitle: 'Ann Lee', ViewParameters: { Username: 'admin' } }] });
    $tw.launchWindow('V', 'MAIN', {}, 'Student: {{PersonTitle}}');
    await settle();
    assert.strictEqual($('.tw-list button').html(), '<i class=""></i>Class List<br>now');
    assert.strictEqual($('.tw-template').text(), '$1,234.50');
    assert.strictEqual($('.tw-modal-title').text(), 'Student: Ann Lee');
    assert.strictEqual($('.tw-field-check label').text().trim(), 'Require Signature(Class List)');
    assert.strictEqual($('.tw-menu-label').text(), 'Welcome,admin');
});

test('a calendar launched with POPULATE asks it for the shown month and lists the CALENDARS state\'s calendars', async () => {
    const mods = [];
    const view = { DataFields: {}, States: { Calendars: { Command: 'CALENDARS', LayoutCommand: 'CALENDAR' }, Items: { Command: 'POPULATE', LayoutCommand: 'CALENDAR' } },
        Layouts: { CALENDAR: { LayoutCommand: 'CALENDAR', Items: [{ Type: 'container', ContainerType: 'calendar', CalendarStateCommand: 'CALENDARS' }] } } };
    const { $, $tw } = client({ C: view }, { 'C CALENDARS': () => [{ CalendarID: 'r1', Title: 'Rooms' }], 'C POPULATE': (p, m) => { mods.push(m); return []; } });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'C', 'POPULATE', {});
    await settle();
    assert.ok(mods.length === 2 && mods.every(m => m && /^\d{4}-\d\d-01T/.test(m.StartDate)));
    assert.strictEqual(el.find('.tw-calendar-list li').text(), 'Rooms');
});

test('a state with AppendResultAsComponents draws its rows as fields (a report\'s parameters)', async () => {
    const view = { DataFields: {}, States: { Grid: { Command: 'GRID', LayoutCommand: 'LIST', AppendResultAsComponents: true } }, Layouts: { LIST: { LayoutCommand: 'LIST' } } };
    const { $, $tw } = client({ P: view }, { 'P GRID': () => [
        { Key: 'ChooseTermType', Title: 'Choose Term Type', Type: 'string_radio', PickListItems: [{ Text: 'By Term', Value: 'By Term' }, { Text: 'By Date', Value: 'By Date' }], Value: 'By Date' },
        { Key: 'StartDate', Title: 'Start Date', Type: 'DateTime', Value: '12/14/2026', DataAwareness: { PropertyName: 'ChooseTermType', Value: 'By Date', Type: 'show' } }] });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'P', 'GRID', {});
    await settle();
    assert.strictEqual(el.find('[data-prop="ChooseTermType"]:checked').val(), 'By Date');
    assert.strictEqual(el.find('[data-prop="StartDate"]').val(), '2026-12-14');
});

/* A person's Custom Person Data: a custom form's rows in a person's form, a text field and a
   Drop-Down List whose PickListType is its custom list's id and whose PickListItems are that list's items. */
const customForm = () => client({
    P: Object.assign(form([{ Type: 'view', ViewName: 'M', StateCommand: 'GRID', PropertyName: 'MetaDatas' }]), { Actions: { Save: { ActionType: 'action', Command: 'SAVE', HasMethod: true } }, Layouts: { F: { LayoutCommand: 'F', TopToolbar: [{ Type: 'button', PropertyName: 'Save' }], Items: [{ Type: 'view', ViewName: 'M', StateCommand: 'GRID', PropertyName: 'MetaDatas' }] } } }),
    M: { DataFields: {}, States: { Grid: { Command: 'GRID', LayoutCommand: 'LIST', AppendResultAsComponents: true } }, Layouts: { LIST: { LayoutCommand: 'LIST' } } }
}, { 'P MAIN': () => [{ PersonID: 'p1' }], 'M GRID': () => [
    { MetaDataGroupItemID: 'i1', Key: 'nickname', Title: 'Nickname', Type: 'string', IsRequired: false, Order: 10, Flex: 1, Value: 'Annie' },
    { MetaDataGroupItemID: 'i2', Key: 'favorite_color', Title: 'Favorite Color', Type: 'dropdown', PickListType: 'd99d95af-464a-4604-8348-b6cb34010384',
        PickListItems: [{ Text: 'Red', Value: 'red' }, { Text: 'Blue', Value: 'blue' }], Order: 20, Flex: 1, Value: 'blue' }] });

test('a custom form\'s Drop-Down List offers its list\'s items and holds the stored choice, asking no pick list by the list\'s id', async () => {
    const { $, $tw, posts } = customForm();
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'P', 'MAIN', {});
    await settle();
    const sel = el.find('select[data-prop="favorite_color"]');
    assert.deepStrictEqual([sel.find('option').map((i, o) => o.text).get().join('|'), sel.val(), posts.filter(p => p.picklist).length], ['|Red|Blue', 'blue', 0]);
});

test('saving a form with a custom form sends as its values only the fields\' values, not the first field\'s own settings', async () => {
    const { $, $tw, posts } = customForm();
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'P', 'MAIN', {});
    await settle();
    el.find('select[data-prop="favorite_color"]').val('red');
    el.find('[data-action=Save]').click();
    await settle();
    assert.deepStrictEqual(JSON.parse(posts.find(p => p.action && JSON.parse(p.action).Command === 'SAVE').parameters).MetaDatas, { nickname: 'Annie', favorite_color: 'red' });
});

test('a grid draws no column of a [Hidden] field, and its row still carries the value (the Invoices grid\'s InvoiceID)', async () => {
    const v = form([{ Type: 'grid', ColumnSetup: [{ PropertyName: 'InvoiceID' }, { PropertyName: 'InvoiceNumber' }] }]);
    v.DataFields = { InvoiceID: { PropertyName: 'InvoiceID', Attributes: { Hidden: { Hide: true } } }, InvoiceNumber: { PropertyName: 'InvoiceNumber' } };
    const { $, $tw } = client({ I: v }, { 'I MAIN': () => [{ InvoiceID: 'guid', InvoiceNumber: '1001' }] });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'I', 'MAIN', {});
    await settle();
    assert.strictEqual(el.find('tr.tw-row').text(), '1001');
    assert.strictEqual(el.data('tw-inst').data[0].InvoiceID, 'guid');
});

test("a toolbar pick list of a [Hidden] field is drawn, and the grid under it draws its rows (Medication Check's View Records)", async () => {
    const v = form([{ Type: 'grid', ColumnSetup: [{ PropertyName: 'SearchName' }] }], { TopToolbar: [{ Type: 'picklist', PropertyName: 'HealthMedicationCategoryID', PickListItems: [{ Text: 'Inhalers', Value: 'c1' }] }] });
    v.DataFields = { HealthMedicationCategoryID: { PropertyName: 'HealthMedicationCategoryID', Attributes: { Hidden: { Hide: true } } } };
    const { $, $tw } = client({ M: v }, { 'M MAIN': () => [{ SearchName: 'Ana Rivera', HealthMedicationCategoryID: 'c1' }] });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'M', 'MAIN', {});
    await settle();
    assert.deepStrictEqual([el.find('.tw-toolbar select[data-prop="HealthMedicationCategoryID"] option:last').text(), el.find('tr.tw-row').text()], ['Inhalers', 'Ana Rivera']);
});
