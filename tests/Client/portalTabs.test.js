/* What the portal's tabs configure and the client drew otherwise: a subview's own LayoutCommand (Financial's
   payment-method warning), a grid cell's TemplateColumnDisplay (Donation History's "{{money Amount}}"), a column
   titled "null" (Documents' download buttons), the date helper's mm-dd-Y (Volunteers' misc. work) and a tab's
   title given as HTML (Extended Care's "Signups<br/>Calendar"). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');
const tick = () => new Promise(r => setTimeout(r, 250));

function show(layout, data, fields) {
    const view = { DataFields: fields || {}, States: { MAIN: { Command: 'MAIN', LayoutCommand: 'MAINFORM' } }, Layouts: { MAINFORM: Object.assign({ LayoutCommand: 'MAINFORM' }, layout) } };
    const sub = { DataFields: {}, States: { ERRORS: { Command: 'ERRORS', LayoutCommand: 'GRIDFORM' } }, Layouts: {
        GRIDFORM: { LayoutCommand: 'GRIDFORM', Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'ErrorString' }] }] },
        NOGRIDFORM: { LayoutCommand: 'NOGRIDFORM', Items: [{ Type: 'field', FieldType: 'template', Template: 'Flagged on the {{PaymentPlanTabTitle}} tab' }] } } };
    const r = load(f => f.view ? (/Sub/.test(f.view) ? sub : view) : { List: data || [{}], Count: (data || [{}]).length });
    const el = r.$('<div></div>').appendTo('body');
    r.$tw.launch(el, 'Main', 'MAIN', {});
    return Object.assign(r, { el });
}

test('a subview is drawn in the LayoutCommand its item names', async () => {
    const { el } = show({ Items: [{ Type: 'view', ViewName: 'Sub', StateCommand: 'ERRORS', LayoutCommand: 'NOGRIDFORM' }] }, [{ PaymentPlanTabTitle: 'Payment Plans' }]);
    await tick();
    assert.strictEqual(el.find('table').length, 0);
    assert.match(el.text(), /Flagged on the Payment Plans tab/);
});

test("a grid cell is drawn by its field's TemplateColumnDisplay", async () => {
    const fields = { Amount: { PropertyName: 'Amount', Type: 'float', Attributes: { TemplateColumnDisplay: { TemplateText: '{{money Amount}}' } } } };
    const { el } = show({ Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Amount' }] }] }, [{ Amount: 150 }], fields);
    await tick();
    assert.strictEqual(el.find('td').last().text(), '$150.00');
});

test('a grid column titled "null" has no header', async () => {
    const { el } = show({ Items: [{ Type: 'grid', HideCheckmarks: true, ColumnSetup: [{ PropertyName: 'DownloadInGrid', Label: { Text: 'null' } }, { PropertyName: 'Title' }] }] });
    await tick();
    assert.deepStrictEqual([...el.find('th')].map(th => th.textContent), ['', 'Title']);
});

test('the date helper takes mm-dd-Y, yyyy and M as the views write them', () => {
    const { $tw } = load(() => ({}));
    assert.strictEqual($tw.fill('since {{date Misc.Since "mm-dd-Y"}}', { Misc: { Since: '/Date(' + new Date(2026, 0, 1).getTime() + ')/' } }), 'since 01-01-2026');
    assert.strictEqual($tw.formatDate('2026-03-05T12:00:00', 'd/m/yyyy M'), '05/03/2026 Mar');
});

test("a tab's title given as HTML is drawn as HTML", async () => {
    const { el } = show({ Items: [{ Type: 'container', ContainerType: 'tabs', Items: [{ Type: 'container', ContainerType: 'container', Label: { Text: 'Signups<br/>Calendar' }, Items: [] }] }] });
    await tick();
    assert.strictEqual(el.find('.tw-tab-head span').first().html(), 'Signups<br>Calendar');
});

test('a button on a field sets it to its QuickSetValue and shows what waits for it', async () => {
    const fields = { ShowQuickAdd: { PropertyName: 'ShowQuickAdd', Type: 'string' } };
    const { el } = show({ Items: [
        { Type: 'field', FieldType: 'button', PropertyName: 'ShowQuickAdd', QuickSetValue: 'On', Label: { HtmlOverride: '[+] Add Phone Number...' } },
        { Type: 'container', ContainerType: 'horizontal', DataAwareness: { PropertyName: 'ShowQuickAdd', Value: 'On', Type: 'show' }, Items: [{ Type: 'field', FieldType: 'textbox', PropertyName: 'FastString' }] }] }, [{}], fields);
    await tick();
    const add = el.find('button[data-action=ShowQuickAdd]');
    assert.strictEqual(add.text(), '[+] Add Phone Number...');
    add.trigger('click');
    assert.strictEqual(el.find('[data-prop=FastString]').parents().filter((i, p) => p.style.display === 'none').length, 0);
});

test('a save that changes data reloads the same view where its layout ListenForDataChanges', async () => {
    const view = { DataFields: {}, States: { GRID: { Command: 'GRID', LayoutCommand: 'GRIDFORM' }, NEW: { Command: 'NEW', LayoutCommand: 'NEWFORM' } },
        Actions: { Save: { ActionType: 'action', PropertyName: 'Save', Command: 'SAVE', CausesDataChange: true, Refresh: true, Label: { Text: 'Save' } } },
        Layouts: { GRIDFORM: { LayoutCommand: 'GRIDFORM', ListenForDataChanges: true, Items: [] }, NEWFORM: { LayoutCommand: 'NEWFORM', Items: [{ Type: 'field', FieldType: 'button', PropertyName: 'Save' }] } } };
    const { $, $tw, posts } = load(f => f.view ? view : { List: [{}], Count: 1 });
    $tw.launch($('<div></div>').appendTo('body'), 'Phones', 'GRID', {});
    const form = $('<div></div>').appendTo('body');
    $tw.launch(form, 'Phones', 'NEW', {});
    await tick();
    form.find('button[data-action=Save]').trigger('click');
    await tick();
    assert.ok(posts.slice(-3).some(p => /"GRID"/.test(p.action || '')));
});

test('an auto field with its own Template shows the filled template, not an input', async () => {
    const fields = { Username: { PropertyName: 'Username', Type: 'string' } };
    const { el } = show({ Items: [{ Type: 'field', FieldType: 'auto', PropertyName: 'Username', Template: 'Only the school changes it.<br /><span>{{Username}}</span>' }] }, [{ Username: 'rosapell' }], fields);
    await tick();
    assert.strictEqual(el.find('input[data-prop=Username]').length, 0);
    assert.strictEqual(el.find('.tw-label-value span').text(), 'rosapell');
});

test("a radio group's choices are one group: choosing one clears the other", async () => {
    const fields = { Schedule: { PropertyName: 'Schedule', Type: 'string' } };
    const { el } = show({ Items: [{ Type: 'field', FieldType: 'radiogroup', PropertyName: 'Schedule', Items: [{ Text: 'Pay now', Value: 'PayNow' }, { Text: 'Offline', Value: 'Offline' }] }] }, [{ Schedule: 'PayNow' }], fields);
    await tick();
    el.find('input[value=Offline]').prop('checked', true);
    assert.deepStrictEqual([...el.find('input:checked')].map(r => r.value), ['Offline']);
});

test("a template is filled again with the values a reaction answers", async () => {
    const fields = { PledgeForCount: { PropertyName: 'PledgeForCount', Type: 'integer' } };
    const layout = { Reactions: [{ Trigger: { PropertyNames: ['PledgeForCount'] }, ReactionMethod: { Name: 'Pledge Recur Calcs' } }],
        Items: [{ Type: 'field', FieldType: 'numberfield', PropertyName: 'PledgeForCount' }, { Type: 'field', FieldType: 'template', Template: '{{PledgeTotalPayments}} payments of ${{PledgeIntervalAmount}}' }] };
    const view = { DataFields: fields, States: { MAIN: { Command: 'MAIN', LayoutCommand: 'MAINFORM' } }, Layouts: { MAINFORM: Object.assign({ LayoutCommand: 'MAINFORM' }, layout) } };
    const { $, $tw } = load(f => f.view ? view : f.reaction ? { List: [{ PledgeTotalPayments: '6', PledgeIntervalAmount: '50.00' }] } : { List: [{ PledgeTotalPayments: 0, PledgeIntervalAmount: 0 }] });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'Donation', 'MAIN', {});
    await tick();
    el.find('[data-prop=PledgeForCount]').val('6').trigger('change');
    await tick();
    assert.strictEqual(el.find('.tw-template').text(), '6 payments of $50.00');
});

test('a template link naming an action runs it with its data-parameters', async () => {
    const view = { DataFields: {}, States: { MAIN: { Command: 'MAIN', LayoutCommand: 'MAINFORM' }, MakePayment: { ActionType: 'state', PropertyName: 'MakePayment', Command: 'MAKEPAYMENT', LayoutCommand: 'MAINFORM', Launch: { Type: 'window' } } },
        Layouts: { MAINFORM: { LayoutCommand: 'MAINFORM', Items: [{ Type: 'field', FieldType: 'template', Template: '<a data-action-property-name="MakePayment" data-parameters=\'{ "DonationID": "d-1" }\'>Make Payment</a>' }] } } };
    const { $, $tw, posts } = load(f => f.view ? view : { List: [{}] });
    const el = $('<div></div>').appendTo('body');
    $tw.launch(el, 'ActiveDonation', 'MAIN', {});
    await tick();
    el.find('a[data-action-property-name]').trigger('click');
    await tick();
    const last = posts[posts.length - 1];
    assert.match(last.action, /MAKEPAYMENT/);
    assert.strictEqual(JSON.parse(last.parameters).DonationID, 'd-1');
});

test('the blocks inside an {{#each}} that holds another are filled with its rows', () => {
    const { $tw } = load(() => ({}));
    const person = { Active: true, EmailAddresses: [{ Email: 'mia@x' }], Guardianship: [{ PersonTitle: 'Rosa', Active: false, EmailAddresses: [{ Email: 'rosa@x' }] }] };
    const html = $tw.fill('{{#each Guardianship}}{{PersonTitle}}{{#unless Active}} inactive{{/unless}}{{#each EmailAddresses}} {{Email}}{{/each}}{{/each}}', person);
    assert.strictEqual(html, 'Rosa inactive rosa@x');
});
