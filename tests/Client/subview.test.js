/* A subview (a view inside a form's layout): its Map names the form's values under the subview's own
   names (a person's PersonID as the donations' ParentID), its dates as text the handler parses (a
   person's Reports For tab), and one that refreshes on a field of its
   form (DataAwareness RefreshSubview, as Auto-Register's programs on its term) is run again with the
   form's values when that field changes; one whose state answers a row holding no value (ProfileErrors' SaveResult
   when a guardian's payment methods have no error) draws nothing, though a view the menu opens in a tab draws its form;
   one whose GetViewNameFromPropertyName names a property launches the view that the record's property names
   (a multi-part form's items: each its MPFBaseViewName); one an action names in RefreshSubViewPropertyNames is launched
   again with the form's values once the action answers (Billing Summary's Refresh). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

test('a refreshing subview is asked again with the changed field', async () => {
    const view = {
        DataFields: { TermID: { PropertyName: 'TermID' } },
        States: { Main: { Command: 'MAIN', LayoutCommand: 'MAINFORM' }, Programs: { Command: 'PROGRAMS', LayoutCommand: 'PROGRAMSFORM' } },
        Layouts: {
            MAINFORM: { LayoutCommand: 'MAINFORM', Items: [
                { Type: 'field', PropertyName: 'TermID' },
                { Type: 'view', ViewName: 'V', StateCommand: 'PROGRAMS', PropertyName: 'IncludePrograms', DataAwareness: { PropertyName: 'TermID', Type: 'refreshsubview' } }] },
            PROGRAMSFORM: { LayoutCommand: 'PROGRAMSFORM', Items: [] }
        }
    };
    const { $, $tw, posts } = load(f => f.view ? view : { List: [{}] });
    const root = $('<div></div>').appendTo('body');
    await $tw.launch(root, 'V', 'MAIN', {});
    await new Promise(r => setTimeout(r, 50));
    const programs = () => posts.filter(p => p.action && JSON.parse(p.action).Command === 'PROGRAMS').map(p => JSON.parse(p.parameters));
    assert.strictEqual(programs().length, 1);
    root.find('[data-prop="TermID"]').val('T1').trigger('change');
    await new Promise(r => setTimeout(r, 50));
    assert.strictEqual(programs().length, 2);
    assert.strictEqual(programs()[1].TermID, 'T1');
});

test('a subview refreshing on a comma list of names is asked again for each of them (Re-enrollment Tool\'s Programs)', async () => {
    const view = {
        DataFields: { ExistingTermID: { PropertyName: 'ExistingTermID', Type: 'guid' }, EnrollInTermID: { PropertyName: 'EnrollInTermID', Type: 'guid' }, ProgramAction: { PropertyName: 'ProgramAction', Type: 'string' } },
        States: { Reenrollment: { Command: 'REENROLLMENT', LayoutCommand: 'REENROLLMENTFORM' }, Programs: { Command: 'REENROLLMENTPROGRAMS', LayoutCommand: 'REENROLLMENTPROGRAMSFORM' } },
        Layouts: {
            REENROLLMENTFORM: { LayoutCommand: 'REENROLLMENTFORM', Items: [
                { Type: 'field', PropertyName: 'ExistingTermID' }, { Type: 'field', PropertyName: 'EnrollInTermID' }, { Type: 'field', PropertyName: 'ProgramAction' },
                { Type: 'view', ViewName: 'V', StateCommand: 'REENROLLMENTPROGRAMS', PropertyName: 'Programs', DataAwareness: { PropertyName: 'EnrollInTermID, ExistingTermID, ProgramAction', Type: 'refreshsubview' } }] },
            REENROLLMENTPROGRAMSFORM: { LayoutCommand: 'REENROLLMENTPROGRAMSFORM', Items: [] }
        }
    };
    const { $, $tw, posts } = load(f => f.view ? view : { List: [{}] });
    const root = $('<div></div>').appendTo('body');
    await $tw.launch(root, 'V', 'REENROLLMENT', {});
    await new Promise(r => setTimeout(r, 50));
    const programs = () => posts.filter(p => p.action && JSON.parse(p.action).Command === 'REENROLLMENTPROGRAMS').map(p => JSON.parse(p.parameters));
    for (const [name, value] of [['EnrollInTermID', 'T2'], ['ExistingTermID', 'T1'], ['ProgramAction', 'Upgrade']]) {
        root.find(`[data-prop="${name}"]`).val(value).trigger('change');
        await new Promise(r => setTimeout(r, 50));
        assert.strictEqual(programs().pop()[name], value, name);
    }
    assert.strictEqual(programs().length, 4);
});

test("a subview gets the form's values under the names its Map gives, dates as a form sends them", async () => {
    const view = {
        DataFields: {},
        States: { Main: { Command: 'MAIN', LayoutCommand: 'MAINFORM' }, ForDonor: { Command: 'FORDONOR', LayoutCommand: 'LIST' } },
        Layouts: {
            MAINFORM: { LayoutCommand: 'MAINFORM', Items: [{ Type: 'view', ViewName: 'V', StateCommand: 'FORDONOR', Map: { PersonID: 'ParentID' } }] },
            LIST: { LayoutCommand: 'LIST', Items: [] }
        }
    };
    const { $, $tw, posts } = load(f => f.view ? view : { List: [{ PersonID: 'P1', Modified: 'new Date(1797225865067)' }] });
    await $tw.launch($('<div></div>').appendTo('body'), 'V', 'MAIN', {});
    await new Promise(r => setTimeout(r, 50));
    const donor = posts.filter(p => p.action && JSON.parse(p.action).Command === 'FORDONOR').map(p => JSON.parse(p.parameters));
    assert.strictEqual(donor[0].ParentID, 'P1');
    assert.strictEqual(donor[0].Modified, '2026-12-14T05:24:25');
});

test('a subview whose state answers a row holding no value draws nothing, one with rows draws them (ProfileErrors\' SaveResult)', async () => {
    const view = {
        DataFields: {},
        States: { Main: { Command: 'MAIN', LayoutCommand: 'MAINFORM' }, Errors: { Command: 'ProfileErrors', LayoutCommand: 'ERRORS' } },
        Layouts: {
            MAINFORM: { LayoutCommand: 'MAINFORM', Items: [{ Type: 'view', ViewName: 'V', StateCommand: 'ProfileErrors' }] },
            ERRORS: { LayoutCommand: 'ERRORS', Items: [{ Type: 'field', FieldType: 'template', Template: 'IMPORTANT!' }, { Type: 'grid', HideCheckmarks: true, ColumnSetup: [{ PropertyName: 'ErrorString' }] }] }
        }
    };
    for (const errors of [[{}], [{ ErrorString: 'Visa (1111): Declined' }]]) {
        const { $, $tw } = load(f => f.view ? view : { List: JSON.parse(f.action).Command === 'MAIN' ? [{ PersonID: 'P1' }] : errors });
        const root = $('<div></div>').appendTo('body');
        await $tw.launch(root, 'V', 'MAIN', {});
        await new Promise(r => setTimeout(r, 50));
        assert.strictEqual(root.find('.tw-subview').text(), errors[0].ErrorString ? 'IMPORTANT!ErrorStringVisa (1111): Declined1-1 of 1 ' : '');
    }
});

test('a view the menu launches in a tab draws its form though its first answer holds only empty rows (Auto-Register)', async () => {
    const view = { DataFields: {}, States: { Menu: { Command: 'MENU', LayoutCommand: 'MENUFORM' }, Main: { Command: 'MAIN', LayoutCommand: 'MAINFORM' } },
        Layouts: { MENUFORM: { LayoutCommand: 'MENUFORM', Items: [{ Type: 'container', ContainerType: 'tabs', ListenForLaunchSignals: true, Items: [] }] },
            MAINFORM: { LayoutCommand: 'MAINFORM', Items: [{ Type: 'field', PropertyName: 'TermID' }] } } };
    const { $, $tw } = load(f => f.view ? view : { List: [{}], Count: 1 });
    const root = $('<div></div>').appendTo('body');
    await $tw.launch(root, 'V', 'MENU', {});
    await $tw.launchSignal('V', 'MAIN', {}, 'Auto-Register', root.data('tw-inst'));
    assert.strictEqual(root.find('.tw-tab-pane [data-prop="TermID"]').length, 1);
});

test("a subview gets the form's lists too: the portal's Drop-In Signup Dates calendar asks its calendars with the form's ExtendedCareSessions", async () => {
    const sessions = [{ ExtendedCareSessionID: 'S1', Active: true }];
    const view = {
        DataFields: {},
        States: { Edit: { Command: 'EditForPortal', LayoutCommand: 'EditForPortalForm' }, Items: { Command: 'POPULATE', LayoutCommand: 'CALENDAR' } },
        Layouts: {
            EditForPortalForm: { LayoutCommand: 'EditForPortalForm', Items: [{ Type: 'view', ViewName: 'V', StateCommand: 'POPULATE' }] },
            CALENDAR: { LayoutCommand: 'CALENDAR', Items: [{ Type: 'container', ContainerType: 'calendar', CalendarStateCommand: 'CALENDARS' }] }
        }
    };
    const { $, $tw, posts } = load(f => f.view ? view : { List: JSON.parse(f.action).Command === 'EditForPortal' ? [{ ExtendedCareParticipantID: 'P1', ExtendedCareSessions: sessions }] : [] });
    await $tw.launch($('<div></div>').appendTo('body'), 'V', 'EditForPortal', {});
    await new Promise(r => setTimeout(r, 50));
    const calendars = posts.filter(p => p.action && JSON.parse(p.action).Command === 'CALENDARS').map(p => JSON.parse(p.parameters));
    assert.deepStrictEqual(calendars[0].ExtendedCareSessions, sessions);
});

test("a subview launches the view its record's GetViewNameFromPropertyName names (a contract page's Agree and Preview items)", async () => {
    const form = { DataFields: {}, States: { Runtime: { Command: 'RUNTIME', LayoutCommand: 'RUNTIMEFORM' }, Run: { Command: 'RUN', LayoutCommand: 'RUNFORM' } },
        Layouts: { RUNTIMEFORM: { LayoutCommand: 'RUNTIMEFORM', Items: [{ Type: 'list', PropertyName: 'PageItems', Items: [
            { Type: 'view', ViewName: 'MPF', GetViewNameFromPropertyName: 'MPFBaseViewName', StateCommand: 'RUN', PropertyName: 'RuntimeFields' }] }] },
            RUNFORM: { LayoutCommand: 'RUNFORM', Items: [] } } };
    const agree = { DataFields: { Agree: { PropertyName: 'Agree', Type: 'boolean' } }, States: { Run: { Command: 'RUN', LayoutCommand: 'RUNFORM' } },
        Layouts: { RUNFORM: { LayoutCommand: 'RUNFORM', Items: [{ Type: 'field', PropertyName: 'Agree' }] } } };
    const { $, $tw, posts } = load(f => f.view ? (JSON.parse(f.view).View === 'Agree' ? agree : form)
        : { List: [JSON.parse(f.action).Command === 'RUNTIME' ? { PageItems: [{ MPFBaseViewName: 'Agree' }, { MPFBaseViewName: 'Preview' }] } : { Agree: false }] });
    const root = $('<div></div>').appendTo('body');
    await $tw.launch(root, 'MPF', 'RUNTIME', {});
    await new Promise(r => setTimeout(r, 50));
    assert.deepStrictEqual(posts.filter(p => p.view).map(p => JSON.parse(p.view).View), ['MPF', 'Agree', 'Preview']);
    assert.strictEqual(root.find('.tw-subview [data-prop="Agree"]').length, 1);
});

test("an action's RefreshSubViewPropertyNames launches each subview it names again with the form's values (Billing Summary's Refresh)", async () => {
    const view = {
        DataFields: { BillingBeginDate: { PropertyName: 'BillingBeginDate', Type: 'datetime' } },
        States: { Summary: { Command: 'BillingSummary', LayoutCommand: 'FORM' }, Sub: { Command: 'BillingSummarySubView', LayoutCommand: 'GRID' } },
        Actions: { GetBilling: { ActionType: 'action', Command: 'GetBilling', RefreshSubViewPropertyNames: ['Billing'] } },
        Layouts: {
            FORM: { LayoutCommand: 'FORM', Items: [{ Type: 'field', PropertyName: 'BillingBeginDate' }, { Type: 'field', FieldType: 'button', PropertyName: 'GetBilling' },
                { Type: 'view', ViewName: 'V', StateCommand: 'BillingSummarySubView', PropertyName: 'Billing' }] },
            GRID: { LayoutCommand: 'GRID', Items: [{ Type: 'grid', ColumnSetup: [{ PropertyName: 'Total' }] }] }
        }
    };
    const { $, $tw, posts } = load(f => f.view ? view : { List: [JSON.parse(f.action).Command === 'BillingSummary' ? { BillingBeginDate: '2026-12-16' } : { Total: 20 }] });
    const root = $('<div></div>').appendTo('body');
    await $tw.launch(root, 'V', 'BillingSummary', {});
    await new Promise(r => setTimeout(r, 50));
    root.find('[data-prop="BillingBeginDate"]').val('2026-12-01').trigger('change');
    root.find('[data-action="GetBilling"]').click();
    await new Promise(r => setTimeout(r, 50));
    const billing = posts.filter(p => p.action && JSON.parse(p.action).Command === 'BillingSummarySubView').map(p => JSON.parse(p.parameters));
    assert.strictEqual(billing.length, 2);
    assert.strictEqual(billing[1].BillingBeginDate, '2026-12-01T00:00:00');
});
