/* The fields a layout configures, drawn and working: toolbar fields, choices from the record,
   data-aware parts and reactions, pick lists asked by a search term. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

/* Waits (up to 3 s, the machine may be busy) until ok() holds. */
async function until(ok) {
    for (let i = 0; i < 150 && !ok(); i++) await new Promise(r => setTimeout(r, 20));
}

/* A view V with one state S drawn by layout L, whose record is given; other requests answered by more(fields). */
function open(layout, record, views, more) {
    const view = Object.assign({ DataFields: {}, States: { S: { Command: 'S', LayoutCommand: 'L' } }, Layouts: { L: Object.assign({ LayoutCommand: 'L' }, layout) } }, views);
    const c = load(f => f.view ? view : (more && more(f)) || (f.action ? { List: [record] } : { List: [] }));
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    c.$tw.launch(el, 'V', 'S', {});
    return Object.assign(c, { el });
}

test('a date in the toolbar goes with Go, so the state runs for that date', async () => {
    const c = open({ TopToolbar: [{ Type: 'datepicker', PropertyName: 'Date', InitialValue: '12/13/2026' }, { Type: 'button', PropertyName: 'Refresh' }] }, {},
        { Actions: { Refresh: { ActionType: 'action', Command: 'REFRESH', Refresh: true, Label: { Text: 'Go' } } } });
    await until(() => c.el.find('input[data-prop="Date"]').length);
    c.el.find('input[data-prop="Date"]').val('2026-12-14').trigger('change');
    c.el.find('button').filter((i, b) => c.$(b).text().trim() === 'Go').click();
    const reloads = () => c.posts.filter(f => f.action && JSON.parse(f.action).Command === 'S');
    await until(() => reloads().length > 1);
    const last = reloads().pop();
    assert.strictEqual(JSON.parse(last.parameters).Date, '2026-12-14T00:00:00');
});

test('a choice whose options are a field of the record offers them', async () => {
    const c = open({ Items: [{ Type: 'field', FieldType: 'radiogroup', PropertyName: 'PaymentMode', GetItemsFromPropertyName: 'PaymentModeOptions', GetItemsTextPropertyName: 'Text', GetItemsValuePropertyName: 'Value' }] },
        { PaymentModeOptions: [{ Text: 'Offline Payment', Value: 'Check' }] });
    await until(() => c.el.find('.tw-panel-body').length);
    assert.strictEqual(c.el.find('input[type=radio][data-prop="PaymentMode"]').val(), 'Check');
});

test('a data-aware part follows the field it watches, and one watching a value not given is shown', async () => {
    const c = open({ Items: [
        { Type: 'field', FieldType: 'radiogroup', PropertyName: 'Choice', Items: [{ Text: 'Single Event', Value: 'SINGLE' }] },
        { Type: 'container', ContainerType: 'fieldset', Label: { Text: 'Single Event' }, DataAwareness: { PropertyName: 'Choice', Value: 'SINGLE', Type: 'show' }, Items: [] },
        { Type: 'container', Label: { Text: 'Reset' }, DataAwareness: { PropertyName: 'AlreadyMessage', Value: 'null', Type: 'show' }, Items: [] }] }, {});
    await until(() => c.el.find('.tw-panel-body').length);
    const parts = c.el.find('.tw-panel-body').children();
    assert.strictEqual(parts.eq(1).css('display'), 'none');
    assert.notStrictEqual(parts.eq(2).css('display'), 'none');
    c.el.find('input[type=radio]').prop('checked', true).trigger('change');
    assert.notStrictEqual(parts.eq(1).css('display'), 'none');
});

test('a part with an Enable rule is disabled until its field matches, and again when it no longer does', async () => {
    /* Add Course's Block Information: the dates' container is enabled only while Is Block Course? is ticked (Disabled, IsBlock, true). */
    const c = open({ Items: [{ Type: 'container', ContainerType: 'fieldset', Label: { Text: 'Block Information' }, Items: [
        { Type: 'field', FieldType: 'auto', PropertyName: 'IsBlock' },
        { Type: 'container', ContainerType: 'container', DataAwareness: { PropertyName: 'IsBlock', Value: true, Type: 'enable' }, Items: [
            { Type: 'container', ContainerType: 'horizontal', Items: [{ Type: 'field', FieldType: 'auto', PropertyName: 'BlockBeginDate' }, { Type: 'field', FieldType: 'auto', PropertyName: 'BlockEndDate' }] }] }] }] },
        { IsBlock: false, BlockBeginDate: null, BlockEndDate: null },
        { DataFields: { IsBlock: { Type: 'boolean' }, BlockBeginDate: { Type: 'string', Attributes: { ManagedDate: {} } }, BlockEndDate: { Type: 'string', Attributes: { ManagedDate: {} } } } });
    await until(() => c.el.find('input[data-prop="BlockBeginDate"]').length);
    const dates = () => Array.from(c.el.find('input[type=date]'), d => d.disabled);
    assert.deepStrictEqual(dates(), [true, true]);
    c.el.find('input[data-prop="IsBlock"]').prop('checked', true).trigger('change');
    assert.deepStrictEqual(dates(), [false, false]);
    c.el.find('input[data-prop="IsBlock"]').prop('checked', false).trigger('change');
    assert.deepStrictEqual(dates(), [true, true]);
});

test("a toolbar button's Hide rule hides it on the record it matches: a credit memo's Edit Invoice offers no Create Credit Memo", async () => {
    /* InvoiceView's EDITFORM toolbar as the view answers it: HideIfSame on IsCreditMemo and on HasPayments. */
    const hide = (name, prop) => ({ Type: 'button', PropertyName: name, DataAwareness: { PropertyName: prop, Value: true, Type: 'hide' } });
    const c = open({ TopToolbar: [hide('AddLineItem', 'HasPayments'), hide('CreateCreditMemo', 'IsCreditMemo')] }, { InvoiceNumber: 'CM-1001', IsCreditMemo: true, HasPayments: false },
        { Actions: { CreateCreditMemo: { ActionType: 'action', Command: 'CreateCreditMemo', Label: { Text: 'Create Credit Memo' } } },
          ViewLinks: [{ PropertyName: 'AddLineItem', ActionType: 'viewlink', Command: 'NEWFORINVOICE', Label: { Text: 'Add Line Item' } }] });
    await until(() => c.el.find('.tw-toolbar-top button').length);
    const shown = Array.from(c.el.find('.tw-toolbar-top button'), b => [b.textContent.trim(), b.style.display !== 'none']);
    assert.deepStrictEqual(shown, [['Add Line Item', true], ['Create Credit Memo', false]]);
});

test("a grid column's DisableAndChangeTitle rule disables its button on the rows that match, titled from its TitleTemplate", async () => {
    /* The task grid's Mark Complete (TaskView's DisableWithTitle: IsClosed true, "task is closed"), as the view answers it. */
    const c = open({ Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'MarkComplete', Width: 100, Type: 'button', DataAwareChanges: { PropertyName: 'IsClosed', Value: true, Type: 'disableandchangetitle', TitleTemplate: 'task is closed' } }, { PropertyName: 'Title', Width: 200, Type: 'value' }] }] }, {},
        { States: { S: { Command: 'S', LayoutCommand: 'L' }, MarkComplete: { ActionType: 'state', PropertyName: 'MarkComplete', Command: 'MARKCOMPLETE', Label: { Text: 'Mark Complete', IconClass: 'tw-icon-mark-complete' } } } },
        f => f.action && { List: [{ TaskID: 'a', Title: 'Call back', IsClosed: false }, { TaskID: 'b', Title: 'Send forms', IsClosed: true }] });
    await until(() => c.el.find('tbody button').length);
    const buttons = Array.from(c.el.find('tbody button'), b => [b.textContent.trim(), b.disabled]);
    assert.deepStrictEqual(buttons, [['Mark Complete', false], ['task is closed', true]]);
});

test('a reaction on a field runs its method and puts what it answers into the form', async () => {
    const c = open({ Reactions: [{ Trigger: { PropertyNames: ['BeginDate'] }, ReactionMethod: { Name: 'Dates' } }],
        Items: [{ Type: 'field', FieldType: 'datepicker', PropertyName: 'BeginDate' }, { Type: 'field', FieldType: 'datepicker', PropertyName: 'EndDate' }] }, {}, {},
        f => f.reaction && JSON.parse(f.reaction).MethodName === 'Dates' ? { List: [{ EndDate: JSON.parse(f.parameters).BeginDate }] } : null);
    await until(() => c.el.find('input[data-prop="BeginDate"]').length);
    c.el.find('input[data-prop="BeginDate"]').val('2026-12-20').trigger('change');
    await until(() => c.el.find('input[data-prop="EndDate"]').val());
    assert.strictEqual(c.el.find('input[data-prop="EndDate"]').val(), '2026-12-20');
});

test("a reaction's value for a pick list whose list answers after it is chosen once the list has it, and reacted on (New Donation's new donor's profile)", async () => {
    /* ParentID's change asks the Donor Profile list again (it makes the new donor's profile) and GetFirstDonorProfile, which answers first. */
    let late = null;
    const c = open({ Reactions: [{ Trigger: { PropertyNames: ['ParentID'] }, ReactionMethod: { Name: 'First' } }, { Trigger: { PropertyNames: ['DonorProfileID'] }, ReactionMethod: { Name: 'Changed' } }],
        Items: [{ Type: 'field', FieldType: 'textbox', PropertyName: 'ParentID' }, { Type: 'field', FieldType: 'auto', PropertyName: 'DonorProfileID' }] }, {},
        { DataFields: { DonorProfileID: { PropertyName: 'DonorProfileID', Type: 'guid', Attributes: { PicklistField: { PicklistName: 'Profiles', DynamicPropertyName: 'ParentID' } } } } },
        f => f.picklist ? { List: JSON.parse(f.picklist).Parameters.ParentID ? [{ Text: 'Mary Skipper', Value: 'd1' }] : [{ Text: 'Other', Value: 'd0' }] }
            : f.reaction && JSON.parse(f.reaction).MethodName === 'First' ? { List: [{ DonorProfileID: 'd1' }] } : f.reaction ? { List: [{}] } : null);
    await until(() => c.el.find('select[data-prop="DonorProfileID"] option').length > 1);
    const post = c.$tw.post;
    c.$tw.post = f => f.picklist ? (late = c.$.Deferred()).then(() => post(f)) : post(f);
    c.el.find('input[data-prop="ParentID"]').val('p1').trigger('change');
    await until(() => late);
    await new Promise(r => setTimeout(r, 50));
    late.resolve();
    await until(() => c.el.find('select[data-prop="DonorProfileID"]').val() === 'd1');
    assert.strictEqual(c.el.find('select[data-prop="DonorProfileID"]').val(), 'd1');
    await until(() => c.posts.some(f => f.reaction && JSON.parse(f.reaction).MethodName === 'Changed' && JSON.parse(f.parameters).DonorProfileID === 'd1'));
    assert.ok(c.posts.some(f => f.reaction && JSON.parse(f.reaction).MethodName === 'Changed' && JSON.parse(f.parameters).DonorProfileID === 'd1'));
});

test('a pick list that lists only what a search term finds is asked with what the user types', async () => {
    const c = open({ Items: [{ Type: 'field', FieldType: 'auto', PropertyName: 'LeadID' }] }, {},
        { DataFields: { LeadID: { PropertyName: 'LeadID', Type: 'guid', Attributes: { PicklistField: { PicklistName: 'Leads' } } } } },
        f => f.picklist ? { List: JSON.parse(f.picklist).Parameters.Search === 'Lee' ? [{ Text: 'Ann Lee', Value: '7' }] : [] } : null);
    await until(() => c.el.find('.tw-picklist-search').length);
    c.el.find('.tw-picklist-search').val('Lee').trigger('input');
    await until(() => c.el.find('select[data-prop="LeadID"] option').length > 1);
    assert.strictEqual(c.el.find('select[data-prop="LeadID"] option').last().text(), 'Ann Lee');
});

test("the admin menu's search asks its pick list with the AdditionalJSONParameters' AdminType and opens the entry chosen", async () => {
    const c = open({ Items: [{ Type: 'field', FieldType: 'auto', PropertyName: 'SearchPickList' }] }, {},
        { DataFields: { SearchPickList: { PropertyName: 'SearchPickList', Type: 'string', Attributes: { PicklistField: { PicklistName: 'AdminSearch', AdditionalJSONParameters: '{"AdminType":"Admin"}' } } } },
            Picklists: { AdminSearch: { LaunchPropertyName: 'Launch' } } },
        f => f.picklist ? { List: JSON.parse(f.picklist).Parameters.AdminType === 'Admin' && JSON.parse(f.picklist).Parameters.Search ? [{ Text: 'Terms', Value: 'TermView::GRID' }] : [] } : null);
    await until(() => c.el.find('.tw-picklist-search').length);
    c.el.find('.tw-picklist-search').val('Terms').trigger('input');
    await until(() => c.el.find('select[data-prop="SearchPickList"] option').length > 1);
    c.el.find('select[data-prop="SearchPickList"]').val('TermView::GRID').trigger('change');
    assert.strictEqual(c.$('.tw-modal-title').text(), 'Terms');
});

test("a dynamic pick list is asked with its record's values as its form opens, and holds the stored choice (a signup's Occurrence, an accounting item's Parent)", async () => {
    /* The Occurrence follows the ActivityTimeSlotID list drawn before it, not yet filled; the Parent follows InvoiceLineItemType, not in the form, its first items came with the view. */
    const pl = (name, dyn) => ({ PropertyName: name, Type: 'guid', Attributes: { PicklistField: { PicklistName: name, DynamicPropertyName: dyn } } });
    const view = { DataFields: { ActivityTimeSlotID: pl('ActivityTimeSlotID'), OccurrenceID: pl('OccurrenceID', 'ActivityTimeSlotID'), ParentAccountingItemID: pl('ParentAccountingItemID', 'InvoiceLineItemType') },
        Picklists: { ParentAccountingItemID: { Items: [{ Text: 'No Parents Found' }] } }, States: { S: { Command: 'EDIT', LayoutCommand: 'L' } }, Layouts: { L: { LayoutCommand: 'L', Items: [
            { Type: 'container', ContainerType: 'horizontal', Items: [{ Type: 'field', FieldType: 'auto', PropertyName: 'ActivityTimeSlotID' }] },
            { Type: 'field', FieldType: 'auto', PropertyName: 'OccurrenceID' }, { Type: 'field', FieldType: 'auto', PropertyName: 'ParentAccountingItemID' }] } } };
    const lists = { ActivityTimeSlotID: p => [{ Text: 'Greeter', Value: 's1' }], OccurrenceID: p => p.ActivityTimeSlotID === 's1' ? [{ Text: '12/20/2026', Value: 'o1' }] : [],
        ParentAccountingItemID: p => p.InvoiceLineItemType === 'tuition' ? [{ Text: 'Tuition', Value: 'a1' }] : [{ Text: 'No Parents Found' }] };
    const c = load(f => f.view ? view : f.action ? { List: [{ ActivityTimeSlotID: 's1', OccurrenceID: 'o1', InvoiceLineItemType: 'tuition', ParentAccountingItemID: 'a1' }] }
        : { List: lists[JSON.parse(f.picklist).Type](JSON.parse(f.picklist).Parameters) });
    const post = c.$tw.post, late = c.$.Deferred();
    c.$tw.post = f => f.picklist && JSON.parse(f.picklist).Type === 'ActivityTimeSlotID' ? late.then(() => post(f)) : post(f);
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    c.$tw.launch(el, 'V', 'S', {});
    late.resolve();
    await until(() => el.find('select[data-prop="ActivityTimeSlotID"]').val() === 's1');
    assert.deepStrictEqual(['OccurrenceID', 'ParentAccountingItemID'].map(n => el.find(`select[data-prop="${n}"]`).val()), ['o1', 'a1']);
});

test("a pick list holds the value its record has where its list leaves it out, and sends it back (a payment plan's own policy)", async () => {
    /* PaymentPlanPolicyPickList leaves out the policies the family's plans use, the plan's own among them. */
    const c = open({ Items: [{ Type: 'field', FieldType: 'auto', PropertyName: 'PaymentPlanPolicyID' }] }, { PaymentPlanPolicyID: 'pol1', PaymentPlanPolicyTitle: 'Standard' },
        { DataFields: { PaymentPlanPolicyID: { PropertyName: 'PaymentPlanPolicyID', Type: 'guid', Attributes: { PicklistField: { PicklistName: 'Policies' } } } } },
        f => f.picklist ? { List: [{ Text: 'Other (OT)', Value: 'pol2' }] } : null);
    await until(() => c.el.find('select[data-prop="PaymentPlanPolicyID"] option').length > 1);
    assert.strictEqual(c.el.find('select[data-prop="PaymentPlanPolicyID"] option:selected').text(), 'Standard');
    assert.strictEqual(c.$tw.gather(c.el.data('tw-inst')).PaymentPlanPolicyID, 'pol1');
});
