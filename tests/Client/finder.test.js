/* A pick list whose FinderNew names a view and state gets a New beside it: its window saves, the list
   is asked again and the one it saved is chosen (Lead Enrollment Configuration's program takes a Lead
   Workflow Configuration made there). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

test("a pick list's New opens its finder and chooses what it saved", async () => {
    const pl = 'WorkflowPickList';
    const view = {
        DataFields: { WorkflowID: { PropertyName: 'WorkflowID', Attributes: { PicklistField: { PicklistName: pl } } }, Title: { PropertyName: 'Title' } },
        Picklists: { [pl]: { PicklistName: pl, FinderNew: { ViewName: 'W', StateCommand: 'NEW' } } },
        States: { New: { Command: 'NEW', LayoutCommand: 'NEWFORM' } },
        Actions: { SaveNewAndClose: { ActionType: 'action', Command: 'SAVENEWANDCLOSE', Close: true, HasMethod: true } },
        Layouts: { NEWFORM: { LayoutCommand: 'NEWFORM', Items: [{ Type: 'field', PropertyName: 'WorkflowID' }, { Type: 'field', PropertyName: 'Title' }], TopToolbar: [{ Type: 'button', PropertyName: 'SaveNewAndClose' }] } }
    };
    let items = [];
    const { $, $tw, posts } = load(f => f.view ? view : f.picklist ? { List: items } : { List: [/SAVENEW/.test(f.action) ? { WorkflowID: 'W1' } : { Title: '' }] });
    const root = $('<div></div>').appendTo('body');
    await $tw.launch(root, 'V', 'NEW', {});
    root.find('[data-prop="Title"]').val('Kept');
    root.find('.tw-finder-new').trigger('click');
    await new Promise(r => setTimeout(r, 50));
    const win = $('.tw-modal').last();
    assert.strictEqual(JSON.parse(posts.filter(p => p.action).pop().action).Command, 'NEW');
    items = [{ Text: 'Standard', Value: 'W1' }];
    win.find('[data-action="SaveNewAndClose"]').trigger('click');
    await new Promise(r => setTimeout(r, 50));
    assert.strictEqual(root.find('[data-prop="WorkflowID"]').val(), 'W1');
    assert.strictEqual(root.find('[data-prop="Title"]').val(), 'Kept');
});

test("a pick list's New chooses the record its window saved, not another that the list now has too", async () => {
    const pl = 'PersonPickList', user = {
        DataFields: { PersonID: { PropertyName: 'PersonID', Attributes: { PicklistField: { PicklistName: pl } } } },
        Picklists: { [pl]: { PicklistName: pl, FinderNew: { ViewName: 'QuickPerson', StateCommand: 'NEW' } } },
        States: { New: { Command: 'NEW', LayoutCommand: 'NEWFORM' } },
        Layouts: { NEWFORM: { LayoutCommand: 'NEWFORM', Items: [{ Type: 'field', PropertyName: 'PersonID' }] } }
    }, quick = {
        DataFields: { Firstname: { PropertyName: 'Firstname' } },
        States: { New: { Command: 'NEW', LayoutCommand: 'NEWFORM' } },
        Actions: { SaveAndClose: { ActionType: 'action', Command: 'SAVEANDCLOSE', Close: true, HasMethod: true, CausesDataChange: true } },
        Layouts: { NEWFORM: { LayoutCommand: 'NEWFORM', Items: [{ Type: 'field', PropertyName: 'Firstname' }], TopToolbar: [{ Type: 'button', PropertyName: 'SaveAndClose' }] } }
    };
    // Quick Add Person's NEW gives the new person's PersonID; its save answers no record.
    let items = [{ Text: 'Administrator, System', Value: 'A' }];
    const { $, $tw } = load(f => f.view ? (/QuickPerson/.test(f.view) ? quick : user) : f.picklist ? { List: items }
        : /QuickPerson.*NEW/.test(f.action) ? { List: [{ PersonID: 'UMA' }] } : /SAVEANDCLOSE/.test(f.action) ? { Validations: { WasSuccessful: true } } : { List: [{}] });
    const root = $('<div></div>').appendTo('body');
    await $tw.launch(root, 'User', 'NEW', {});
    root.find('.tw-finder-new').trigger('click');
    await new Promise(r => setTimeout(r, 50));
    $('.tw-modal').last().find('[data-prop="Firstname"]').val('Uma');
    items = [{ Text: 'Abbott, Bea', Value: 'BEA' }, { Text: 'Administrator, System', Value: 'A' }, { Text: 'X, Uma', Value: 'UMA' }];
    $('.tw-modal').last().find('[data-action="SaveAndClose"]').trigger('click');
    await new Promise(r => setTimeout(r, 50));
    assert.strictEqual(root.find('[data-prop="PersonID"]').val(), 'UMA');
});

test("a pick list's New clicked before its list answers chooses the new one, not one the list had", async () => {
    const pl = 'ProgramPickList';
    const view = {
        DataFields: { ProgramID: { PropertyName: 'ProgramID', Attributes: { PicklistField: { PicklistName: pl } } } },
        Picklists: { [pl]: { PicklistName: pl, FinderNew: { ViewName: 'P', StateCommand: 'NEW' } } },
        States: { New: { Command: 'NEW', LayoutCommand: 'NEWFORM' } },
        Actions: { SaveNewAndClose: { ActionType: 'action', Command: 'SAVENEWANDCLOSE', Close: true, HasMethod: true } },
        Layouts: { NEWFORM: { LayoutCommand: 'NEWFORM', Items: [{ Type: 'field', PropertyName: 'ProgramID' }], TopToolbar: [{ Type: 'button', PropertyName: 'SaveNewAndClose' }] } }
    };
    let items = [{ Text: 'Grade 8', Value: 'P8' }];
    const { $, $tw } = load(f => f.view ? view : f.picklist ? { List: items } : { List: [/SAVENEW/.test(f.action) ? { ProgramID: 'P9' } : {}] });
    const post = $tw.post, late = $.Deferred();
    $tw.post = f => f.picklist && late.state() === 'pending' ? late.then(() => post(f)) : post(f);
    const root = $('<div></div>').appendTo('body');
    await $tw.launch(root, 'V', 'NEW', {});
    root.find('.tw-finder-new').trigger('click');
    await new Promise(r => setTimeout(r, 50));
    late.resolve();
    await new Promise(r => setTimeout(r, 50));
    items = [{ Text: 'Grade 8', Value: 'P8' }, { Text: 'Grade 9', Value: 'P9' }];
    $('.tw-modal').last().find('[data-action="SaveNewAndClose"]').trigger('click');
    await new Promise(r => setTimeout(r, 50));
    assert.strictEqual(root.find('[data-prop="ProgramID"]').val(), 'P9');
});

test("a pick list's New chooses the saved record by the field's FinderNewReturnPropertyName", async () => {
    // Add Related Person's OtherPersonID lists people; Quick Add Person saves one under PersonID.
    const pl = 'PersonPickList', join = {
        DataFields: { OtherPersonID: { PropertyName: 'OtherPersonID', Attributes: { PicklistField: { PicklistName: pl, FinderNewReturnPropertyName: 'PersonID' } } } },
        Picklists: { [pl]: { PicklistName: pl, FinderNew: { ViewName: 'QuickPerson', StateCommand: 'NEW' } } },
        States: { New: { Command: 'MANAGEDNEW', LayoutCommand: 'NEWFORM' } },
        Layouts: { NEWFORM: { LayoutCommand: 'NEWFORM', Items: [{ Type: 'field', PropertyName: 'OtherPersonID' }] } }
    }, quick = {
        States: { New: { Command: 'NEW', LayoutCommand: 'NEWFORM' } },
        Actions: { SaveAndClose: { ActionType: 'action', Command: 'SAVEANDCLOSE', Close: true, HasMethod: true, CausesDataChange: true } },
        Layouts: { NEWFORM: { LayoutCommand: 'NEWFORM', Items: [], TopToolbar: [{ Type: 'button', PropertyName: 'SaveAndClose' }] } }
    };
    let items = [];
    const { $, $tw } = load(f => f.view ? (/QuickPerson/.test(f.view) ? quick : join) : f.picklist ? { List: items }
        : /QuickPerson.*NEW/.test(f.action) ? { List: [{ PersonID: 'GUS' }] } : /SAVEANDCLOSE/.test(f.action) ? { Validations: { WasSuccessful: true } } : { List: [{}] });
    const root = $('<div></div>').appendTo('body');
    await $tw.launch(root, 'Join', 'MANAGEDNEW', {});
    root.find('.tw-finder-new').trigger('click');
    await new Promise(r => setTimeout(r, 50));
    items = [{ Text: 'Gus Grant', Value: 'GUS' }];
    $('.tw-modal').last().find('[data-action="SaveAndClose"]').trigger('click');
    await new Promise(r => setTimeout(r, 50));
    assert.strictEqual(root.find('[data-prop="OtherPersonID"]').val(), 'GUS');
});
